using System;

namespace Soldetix.Auriga.Bs.Core
{
  /// <summary>
  ///  Singleton (jen pro čtení), který kromě konstruktoru nemá parametr, tj. konstruktor je schovaný.
  ///
  ///  1. Instance je vytvořen až při první potřebě,
  ///  2. Thread-safe inicializace - Lazy je thread-safe metoda pro vytvoření dat.
  /// </summary>
  public sealed class SingletonAuto<T>
  {
    private readonly Func<T> _fnCreator;
    private readonly Lazy<T> _lazy;

    public SingletonAuto(Func<T> fnCreator)
    {
      // The creator is kept so that NewInstance can build fresh instances apart from the cached
      // one.
      _fnCreator = fnCreator ?? throw CheckPoint.ParameterIsNull("fnCreator");
      _lazy = new Lazy<T>(fnCreator);
    }

    public T Instance => _lazy.Value;       // při první potřebě je Lazy inicializována a obsahuje instanci

    internal T NewInstance()
    {
      return _fnCreator();  // pro testy..
    }
  }
}
