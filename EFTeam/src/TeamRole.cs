/*
 * Holds one role of a team member: its GUID, name and project-manager flag, plus flags that track
 * whether it is already stored or marked for deletion. Equality is tested against a string form of
 * the GUID.
 */
namespace EFTeam
{
    using System;

    internal class TeamRole : IEquatable<string>, ICloneable
    {
        public TeamRole(Guid roleGuid, string roleName, bool alreadyInStore, bool isPM)
        {
            this.AlreadyInStore = alreadyInStore;
            this.DeleteFromStore = false;
            this.RoleGuid = roleGuid;
            this.RoleName = roleName;
            this.IsPM = isPM;
        }

        public Guid RoleGuid { get; private set; }

        public string RoleName { get; private set; }

        public bool DeleteFromStore { get; set; }

        public bool AlreadyInStore { get; private set; }

        public bool IsPM { get; private set; }

        public override string ToString() => this.RoleName;

        /// <summary>
        /// Parses the string as a Guid and compares it with RoleGuid, so any text form of the
        /// role's identifier matches.
        /// </summary>
        public bool Equals(string other)
        {
            if (other == null) { return false; }
            return Guid.TryParse(other, out Guid parsed) && parsed == this.RoleGuid;
        }
        /// <summary>
        /// A clone keeps the GUID, name and IsPM, but its AlreadyInStore and DeleteFromStore start
        /// false, so it counts as a new, unstored role.
        /// </summary>
        public object Clone() => new TeamRole(this.RoleGuid, this.RoleName, false, this.IsPM);

        public TeamRole CloneRole() => (TeamRole)this.Clone();
    }
}
