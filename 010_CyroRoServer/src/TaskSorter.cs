/*
 * Orders project records by two parts of one ProjectSortOrder flag value: where containers go,
 * then name or creation time. Container placement is decided first, and the main key only breaks
 * ties within it.
 */
namespace CyroRo.Server
{
  using CyroRo.Server.Recs;
  using System.Collections.Generic;

  internal sealed class TaskSorter : IComparer<RecordProject>
  {
    private ProjectSortOrder sortMain;
    private ProjectSortOrder sortContainer;

    internal TaskSorter(ProjectSortOrder sortOrder)
    {
      // The masks split one flag value into the main key and the container rule; bits outside both
      // masks are dropped.
      sortMain = sortOrder & ProjectSortOrder.MaskBy;
      sortContainer = sortOrder & ProjectSortOrder.MaskContainer;
    }

    public int Compare(RecordProject op1, RecordProject op2)
    {
      var result = 0;

      if (sortContainer == ProjectSortOrder.ContainersFirst)
      {
        // Containers map to 0 and leaves to 1, so a container against a leaf gives 0.CompareTo(1)
        // = -1 and the container sorts first; ContainersLast flips the mapping.
        result = (op1.TSK_CONTAINER.ValueNative ? 0 : 1).CompareTo(op2.TSK_CONTAINER.ValueNative ? 0 : 1);
      }
      else if (sortContainer == ProjectSortOrder.ContainersLast)
      {
        result = (op1.TSK_CONTAINER.ValueNative ? 1 : 0).CompareTo(op2.TSK_CONTAINER.ValueNative ? 1 : 0);
      }

      if (result != 0)
      {
        return result;
      }

      if (sortMain == ProjectSortOrder.ByName)
      {
        result = op1.TSK_NAME.ValueNative.CompareTo(op2.TSK_NAME.ValueNative);
      }
      else if (sortMain == ProjectSortOrder.ByNameRev)
      {
        // Reversed orders swap the operands instead of negating the result.
        result = op2.TSK_NAME.ValueNative.CompareTo(op1.TSK_NAME.ValueNative);
      }
      else if (sortMain == ProjectSortOrder.ByTime)
      {
        result = op1.TSK_CREATED.ValueNative.CompareTo(op2.TSK_CREATED.ValueNative);
      }
      else if (sortMain == ProjectSortOrder.ByTimeRev)
      {
        result = op2.TSK_CREATED.ValueNative.CompareTo(op1.TSK_CREATED.ValueNative);
      }
      // Any other main value leaves result at 0, so records with no container difference compare
      // as equal.
      return result;
    }
  }
}
