namespace Belsavo.Help
{
    internal sealed class BelsavoHelpItem : IBelsavoHelpItem
    {
        public string Ident { get; internal set; } // never null nor empty - or crash at init
        /// <summary>
        /// Never null: leaves get BelsavoHelp's shared empty array.
        /// </summary>
        public IBelsavoHelpItem[] Items { get; internal set; }
    }
}
