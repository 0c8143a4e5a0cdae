namespace CyroRo.Apps
{
    /// <summary>
    /// Method to trigger the copy of work items to the clipboard.
    /// </summary>
    public interface ICopyToClipboardCommand
    {
        /// <summary>
        /// Copy work items to the clipboard.
        /// </summary>
        /// <remarks>
        /// Copying is performed only from the certain interface sources.
        /// If <paramref name="ctc"/> doesn't specify full set, mixed set must be processed successfully.
        /// </remarks>
        void CopyWorkItemsToClipboardCls(WorkItemCopyToClipboard ctc);
    }
}
