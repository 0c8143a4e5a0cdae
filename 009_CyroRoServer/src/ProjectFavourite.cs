/*
 * Favourite state of a project, kept in IDtoProject.Favourite; Regular is zero.
 */
namespace CyroRo.Server {
	public enum ProjectFavourite {
		Regular = 0,
		Pinned,
		Favourite,
	}
}
