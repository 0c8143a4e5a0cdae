/*
 * Carries one project row between the server and its callers, with each column held in a
 * database-aware value type from the Auriga library. The Id and DateCreated properties can be set
 * only from inside this assembly, while the other ten can be set by anyone. The debugger shows
 * each instance as its Id and Name.
 */
using System.Diagnostics;
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Server
{
    [DebuggerDisplay("Id={Id}, Name={Name}")]
    internal sealed class DtoProject : IDtoProject
    {
        public DbIntWn Id { get; internal set; }
        public DbIntWn ParentId { get; set; }
        public DbIntWn Order { get; set; }
        public DbTimeWn DateCreated { get; internal set; }
        public ProjectFavourite Favourite { get; set; }
        public DbBool IsContainer { get; set; }
        public DbString Name { get; set; }
        public DbString Nickname { get; set; }
        public DbString Description { get; set; }
        public DbBool IsHidden { get; set; }
        public DbDecimalWn Rate { get; set; }
        public DbBoolWn InitInvoiced { get; set; }

        /// <summary>
        /// The interface method is implemented explicitly, so it can be called only through an
        /// IDtoProject reference. It builds a new DtoProject and assigns all twelve properties from
        /// this one by plain assignment.
        /// </summary>
        IDtoProject IDtoProject.Clone()
        {
            return new DtoProject
            {
                Id = Id,
                ParentId = ParentId,
                Order = Order,
                DateCreated = DateCreated,
                Favourite = Favourite,
                IsContainer = IsContainer,
                Name = Name,
                Nickname = Nickname,
                Description = Description,
                IsHidden = IsHidden,
                Rate = Rate,
                InitInvoiced = InitInvoiced
            };
        }
    }
}
