/*
 * Tells whether a project is marked either Favourite or Pinned; any other Favourite value gives
 * false.
 */
using CyroRo.Server;
using Soldetix.Auriga.Bs.Tools;

namespace CyroRo.Apps.Extensions
{
    public static class DtoProjectExtensions
    {
        public static bool IsPinOrFav(this IDtoProject project)
        {
            return ( (project.Favourite == ProjectFavourite.Favourite) ||
                     (project.Favourite == ProjectFavourite.Pinned) );
        }
    }
}
