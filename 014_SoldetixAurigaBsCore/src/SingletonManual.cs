namespace Soldetix.Auriga.Bs.Core
{

  /// <summary>
  ///   jen pro číst, ale nastavuje se externě.....
  /// </summary>
  public sealed class SingletonManual<T> where T : class
  {

    private T _instance;

    public T Instance
    {
      get 
      {
        // Reading before SetInstance throws rather than returning null.
        if (_instance == null)
        {
          throw Exceptions.SingletonNoInstance(typeof(T));
        }

        return _instance;
      }
    }

    public void SetInstance(T instance)
    {
      if (instance == null)
      {
        throw CheckPoint.ParameterIsNull("instance");
      }

      // A second set throws even when the same object is passed; call UnsetInstance first.
      if (_instance != null)
      {
        throw Exceptions.SingletonReinitialized(typeof(T));
      }

      _instance = instance;
    }

    // Mela by byt v private casti reseni, ale proto FrameworkCore nezvladne unit testovani.
    // To same plati o ApplicationAdapter.Setter (v tomhle je i "otevreny" Instance).
    public void UnsetInstance()
    {
      _instance = default(T);
    }

  } // class

} // namespace
