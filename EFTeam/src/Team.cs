using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using RelationsManager = jalsaRen.Core.Data.RelationsManager;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data.Permissions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;

namespace EFTeam
{
	/// <summary>
	/// Represents team of user for some project
	/// </summary>
	public class Team
	{
		/// <summary>
		/// Delegate for errors, methods of hosting control can be subscribed to know when error occured
		/// </summary>
		/// <param name="error">type of the error</param>
		/// <returns>in some cases error is solved, and so method should return TRUE, if error is unsolved, method should return FALSE</returns>
		public delegate bool AddMemberRoleErrorDelegate(TeamChangeErrorType error);

		#region privates
		private IDictionary<Guid, TeamRole> rolesCache = null;
		private ILocalItemStore itemStore = null;
		#endregion privates

		#region events
		/// <summary>
		/// Occurs when adding role to member of team is unsuccessful
		/// </summary>
		public event AddMemberRoleErrorDelegate AddMemberRoleError;

		internal bool FireAddMemberRoleError(TeamChangeErrorType type)
		{
			// With no subscriber the error counts as unsolved and false is returned.
			return this.AddMemberRoleError != null && this.AddMemberRoleError.Invoke(type);
		}
		#endregion events

		#region construct
		/// <summary>
		/// Create instance
		/// </summary>
		public Team()
		{
			this.Members = new Dictionary<Guid, TeamMember>();
			this.rolesCache = null;
			this.itemStore = null;
		}

		/// <summary>
		/// Create instance
		/// </summary>
		public Team(Guid projectGuid, string projectName, ILocalItemStore itemStore)
			: this()
		{
			this.ProjectGuid = projectGuid;
			this.ProjectName = projectName;
			this.itemStore = itemStore;
		}
		#endregion construct

		#region public
		/// <summary>
		/// Team of the project from this project
		/// </summary>
		public Guid ProjectGuid { get; set; }

		/// <summary>
		/// Project name
		/// </summary>
		public string ProjectName { get; }

		/// <summary>
		/// Project manager of the team
		/// </summary>
		public TeamMember ProjectManager
		{
			get
			{
				foreach (TeamMember member in this.Members.Values)
				{
					// Flagged members and flagged roles are skipped, so a PM awaiting removal no
					// longer counts as the team's PM.
					if (!member.DeleteInStore && member.IsProjectManager)
					{
						return member;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// True if team has project manager
		/// </summary>
		public bool HasProjectManager
		{
			get
			{
				return this.ProjectManager != null;
			}
		}

		/// <summary>
		/// All roles for user
		/// </summary>
		private IDictionary<Guid, TeamRole> RolesCache
		{
			get
			{
				// The roles are loaded once for each Team instance; roles added to the store later
				// are not seen by this instance.
				if (this.rolesCache == null)
				{
					// initialize roles cache
					this.rolesCache = new Dictionary<Guid, TeamRole>();

					OutlookItem[] roleGroupItems = this.itemStore.SearchItems(
						"[IsRole] = 1",
						"Groups");
					// A search with no hits may return null, which leaves an empty cache so that
					// every AddRole returns false.
					if (roleGroupItems != null)
					{
						foreach (OutlookItem item in roleGroupItems)
						{
							this.rolesCache.Add(
								item.ItemGuid,
								new TeamRole(item.ItemGuid, item["FileAs"].ToString(), false, Convert.ToBoolean(item["IsPM"])));
						}
					}
				}
				return this.rolesCache;
			}
		}

		/// <summary>
		/// Project Manager role
		/// </summary>
		private TeamRole ProjectManagerRole
		{
			get
			{
				// This reads the rolesCache field, not RolesCache, so it returns null until
				// something has used RolesCache.
				foreach (TeamRole role in this.rolesCache.Values)
				{
					if (role.IsPM)
					{
						return role;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Members of team. Binds memberGuid with TeamMember instance
		/// </summary>
		public IDictionary<Guid, TeamMember> Members { get; }
		
		/// <summary>
		/// Gives list of TeamMember for DataGridView
		/// </summary>
		public IList<TeamMember> MembersAsDataSource
		{
			get
			{
				IList<TeamMember> ret = new List<TeamMember>();
				foreach (TeamMember member in this.Members.Values)
				{
					if (!member.DeleteInStore && member.ShowInWizard)
					{
						ret.Add(member);
					}
				}
				return ret;
			}
		}

        /// <summary>
        /// Gives list of TeamMember for DataGridView
        /// </summary>
        public IList<TeamMember2> MembersAsDataSource2
        {
            get
            {
                IList<TeamMember2> ret = new List<TeamMember2>();
                foreach (TeamMember member in this.Members.Values)
                {
                    if (!member.DeleteInStore && member.ShowInWizard)
                    {
                        bool added = false;
                        if (member.Roles.Count > 0)
                        {
                            foreach (TeamRole role in member.Roles.Values)
                            {
                                if (!role.DeleteFromStore)
                                {
                                    ret.Add(new TeamMember2(member.UserName, role.RoleName));
                                    added = true;
                                }
                            }
                        }

                        // A member with no active roles still gets one row, with a blank role name
                        // so the grid cell is not empty.
                        if (!added)
                        {
                            ret.Add(new TeamMember2(member.UserName, " "));
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Gives list of TeamMember for DataGridView
        /// </summary>
        public IndexedDataView MembersAsDataSource3
        {
            get
            {
                DataTable teamTable = CreateTableForUsers("Team");
                StringBuilder stringBuilder = new StringBuilder();

                foreach (TeamMember member in this.Members.Values)
                {
                    if (member.Roles.Count > 0)
                    {
                        foreach (TeamRole role in member.Roles.Values)
                        {
                            // The roles are joined with ", ", for example "Dev, Tester". Roles
                            // flagged for deletion and flagged members are listed as well, unlike
                            // in the other data sources.
                            stringBuilder.Append(stringBuilder.Length > 0 ? ", " + role.RoleName : role.RoleName);
                        }
                    }

                    teamTable.Rows.Add(new object[] { null, member.UserGuid, ProjectName, member.UserName, stringBuilder.ToString(), string.Empty });
                    // The builder is emptied for every row, so the roles of one member do not
                    // carry over to the next.
                    stringBuilder.Length = 0;
                }
                return new IndexedDataView(teamTable, "_ID");
            }
        }

        public static IndexedDataView GetUserTeamsMembership(Guid userGuid, ILocalItemStore itemStore)
        {
            // table which holds all projects and own notes 
            DataTable teamTable = CreateTableForUsers("Projects");

            DataSet userProjects = new RelationsManager(itemStore).GetRelatedItems(userGuid, "Projects", "TEAM");
            StringBuilder stringBuilder = new StringBuilder();
            foreach (DataRow dataRow in userProjects.Tables[0].Rows)
            {
                var projectGuid = dataRow["ItemID"].ToString();
                var projectName = dataRow["FileAs"].ToString();

                DbQueryParameter[] relationParameters = { new DbQueryParameter("@ItemGUID1", dataRow["ItemID"]), new DbQueryParameter("@ItemGUID2", userGuid) };
                // Each project must have a TEAM relation stored with the project as ItemGUID1; if
                // it has none, the whole listing fails with an exception.
                var relatedTeamsByProject = itemStore.SearchItemsIntoDataSet("ItemGUID1 = @ItemGUID1 AND ItemGUID2 = @ItemGUID2 AND RelationType='TEAM'", "Relations", relationParameters);
                DataRow relationDataRow;

                if (relatedTeamsByProject.Tables.Count < 1 || relatedTeamsByProject.Tables[0].Rows.Count < 1)
                {
                    throw new jalsaRenDataException($"Failed to get relation between ItemGUID1 {projectGuid} and ItemGUID2 {userGuid}");
                }

                relationDataRow = relatedTeamsByProject.Tables[0].Rows[0];
                Guid rGuid = relationDataRow.GetGuid("RelationDataGUID").Value;
                DbQueryParameter[] parameters = { new DbQueryParameter("@RelationDataGuid", rGuid) };
                OutlookItem[] teamRoles = itemStore.SearchItems(
                    string.Format("ItemState <> {0} AND RelationDataGUID = @RelationDataGuid", 3),
                    "TeamRoles", parameters);
                if (teamRoles != null && teamRoles.Length > 0)
                {
                    foreach (OutlookItem item in teamRoles)
                    {
                        Guid groupGuid = (Guid)item["GroupGUID"];
                        OutlookItem groupItem = itemStore.LoadItem(groupGuid, "Groups");
                        string groupName = groupItem.GetString("FileAs");
                        stringBuilder.Append(stringBuilder.Length > 0 ? ", " + groupName : groupName);
                    }
                }

                string userName = (string)itemStore.LoadItem(userGuid, "Users")["FileAs"];
                // One row per project: the project guid goes in the ItemID column, and the user's
                // roles there are joined in Position.
                teamTable.Rows.Add(new object[] { null, projectGuid, projectName, userName, stringBuilder.ToString(), string.Empty });
                stringBuilder.Length = 0;
             }
            return new IndexedDataView(teamTable, "_ID");
        }

        private static DataTable CreateTableForUsers(string tableName)
        {
            // table which holds all projects and own notes 
            DataTable teamTable = new DataTable(tableName)
            {
                Columns =
                {
                    new DataColumn("_ID", typeof (long)) {AutoIncrement = true},
                    new DataColumn("ItemID", typeof (Guid)),
                    new DataColumn("ProjectName", typeof (string)),
                    new DataColumn("UserName", typeof (string)),
                    new DataColumn("Position", typeof (string)),
                    new DataColumn("Note", typeof (string))
                }
            };
            return teamTable;
        }

		/// <summary>
		/// Add member to team, if not already added. Does not affect data store.
		/// </summary>
		public void AddMember(Guid userGuid, string userName, bool showInWizard)
		{
			this.AddMember(userGuid, userName, false, showInWizard);
		}

		/// <summary>
		/// Add member to team, if not already added. Does not affect data store.
		/// </summary>
		public TeamMember AddMember(Guid userGuid, string userName, bool alreadyInDataStore, bool showInWizard)
		{
			// Adding an existing guid keeps the first instance, with its name, roles and store
			// state, and only clears its delete flag, which undoes an earlier RemoveMember.
			if (!this.Members.ContainsKey(userGuid))
			{
				var newTeamMember = new TeamMember(this, userGuid, userName, alreadyInDataStore, showInWizard)
				{
					IsCreating = !alreadyInDataStore
				};
				this.Members.Add(userGuid, newTeamMember);
			}
			this.Members[userGuid].DeleteInStore = false;
			return this.Members[userGuid];
		}

		/// <summary>
		/// Removes member from team. Does not affect data store.
		/// </summary>
		public void RemoveMember(Guid userGuid)
		{
			if (this.Members.ContainsKey(userGuid))
			{
				// A stored member is only flagged so UpdateStore can delete its relation and
				// roles; a member that was never saved has nothing to delete and is dropped from
				// the dictionary.
				if (this.Members[userGuid].AlreadyInStore)
				{
					this.Members[userGuid].DeleteInStore = true;
				}
				else  // not in store - just removing from memory
				{
					this.Members.Remove(userGuid);
                }
			}
		}

        /// <summary>
        /// Remove team members and update data store
        /// </summary>
        /// <param name="itemStore">Item store</param>
        /// <param name="userGuids">User identificators</param>
        /// <returns>Flag</returns>
        public bool RemoveTeamMembers(
			IUserLicenseLocalItemStore itemStore, IList<Guid> userGuids)
		{
            // The guids are copied first because the loop reads userGuids and cannot change it;
            // they are taken out of the caller's list only after the store is updated, so the list
            // ends up empty. If UpdateStore throws, the list is left as it was.
            IList<Guid> usersToRemove = new List<Guid>(userGuids.Count);
             foreach (Guid userGuid in userGuids)
            {
                usersToRemove.Add(userGuid);
                this.RemoveMember(userGuid);
            }

            this.UpdateStore(itemStore);

            foreach (var userGuid in usersToRemove)
            {
                userGuids.Remove(userGuid);
            }

            return true;
		}

		/// <summary>
		/// Returns true if userGuid is member of this team
		/// </summary>
		/// <param name="userGuid">user</param>
		/// <returns>true if user is team member</returns>
		public bool IsMember(Guid userGuid)
		{
			return this.Members.ContainsKey(userGuid);
		}

		/// <summary>
		/// Loads team from data store of project projectGuid
		/// </summary>
		/// <param name="projectGuid">data store source to load team from</param>
		/// <param name="itemStore">item store</param>
		/// <param name="filterUserGuids">list of user GUIDs to filter by</param>
		/// <returns>team of project</returns>
		public static Team LoadFromStore(Guid projectGuid, ILocalItemStore itemStore, IList<Guid> filterUserGuids)
		{
			OutlookItem projectItem = itemStore.LoadItem(projectGuid, "Projects");
			Team ret = new Team(projectGuid, projectItem.GetString("FileAs", string.Empty), itemStore);

			foreach (OutlookItem teamMemberIndexItem in
				new RelationsManager(itemStore).GetRelationItems(projectGuid, "TEAM"))
			{
				Guid? memberGuid = null;
				string memberName = null;
				// A TEAM relation can store the project on either side, so the member is whichever
				// guid is not the project.
				if (projectGuid == (Guid)teamMemberIndexItem["ItemGUID1"])
				{
					memberGuid = (Guid)teamMemberIndexItem["ItemGUID2"];
				}
				else
				{
					memberGuid = (Guid)teamMemberIndexItem["ItemGUID1"];
				}

				bool showInWizard = true;
				// A null filter shows every member; with a filter, members outside it are still
				// loaded and saved but hidden from MembersAsDataSource.
				if (filterUserGuids != null && !filterUserGuids.Contains(memberGuid.Value))
				{
					showInWizard = false;
				}

				memberName = GetNameFromUserItem(itemStore, memberGuid.Value);
				TeamMember teamMember = ret.AddMember(memberGuid.Value, memberName, true, showInWizard);

				// load roles
				Guid teamMemberRelationDataGuid = teamMemberIndexItem.GetGuid("RelationDataGUID").Value;
				DbQueryParameter[] parameters = { new DbQueryParameter("@RelationDataGUID", teamMemberRelationDataGuid) };
				// Role items in item state 3 are skipped; any other state is loaded as a role of
				// the member.
				OutlookItem[] teamMemberRoles = itemStore.SearchItems(
					string.Format("ItemState <> {0} AND RelationDataGUID = @RelationDataGUID", 3),
					"TeamRoles", parameters);
				if (teamMemberRoles != null && teamMemberRoles.Length >= 1)
				{
					foreach (OutlookItem teamMemberRoleIndexItem in teamMemberRoles)
					{
						Guid groupGuid = (Guid)teamMemberRoleIndexItem["GroupGUID"];
						OutlookItem group = itemStore.LoadItem(
							groupGuid, "Groups");
						string groupName = group.GetString("FileAs");
						teamMember.AddRoleFromDataStore(
							groupGuid,
							groupName,
							group.GetBoolean("IsPM").GetValueOrDefault(false));
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Loads team from data store of project projectGuid
		/// </summary>
		/// <param name="projectGuid">data store source to load team from</param>
		/// <param name="itemStore">item store</param>
		/// <returns>team of project</returns>
		public static Team LoadFromStore(Guid projectGuid, ILocalItemStore itemStore)
		{
			OutlookItem projectItem = itemStore.LoadItem(projectGuid, "Projects");
			// A project that fails to load gives an empty name here; the overload with a filter
			// calls GetString on the loaded item with no null check.
			string projectName = projectItem == null ? string.Empty : (string)projectItem["FileAs"];
			Team ret = new Team(projectGuid, projectName, itemStore);

			OutlookItem[] teamMemberIndexItems = new RelationsManager(itemStore).GetRelationItems(
				projectGuid, "TEAM");

			// With no team relations the empty team is returned at once.
			if (teamMemberIndexItems.IsEmpty())
			{
				return ret;
			}

			foreach (OutlookItem teamMemberIndexItem in teamMemberIndexItems)
			{
				Guid? memberGuid = null;
				string memberName = null;
				if (projectGuid == (Guid)teamMemberIndexItem["ItemGUID1"])
				{
					memberGuid = (Guid)teamMemberIndexItem["ItemGUID2"];
				}
				else
				{
					memberGuid = (Guid)teamMemberIndexItem["ItemGUID1"];
				}

				memberName = GetNameFromUserItem(itemStore, memberGuid.Value);
				TeamMember teamMember = ret.AddMember(memberGuid.Value, memberName, true, true);

				// load roles
				Guid teamMemberRelationDataGuid = teamMemberIndexItem.GetGuid(
						"RelationDataGUID").Value;
				DbQueryParameter[] parameters = { new DbQueryParameter("@RelationDataGuid", teamMemberRelationDataGuid) };
				OutlookItem[] teamMemberRoles = itemStore.SearchItems(
					string.Format("ItemState <> {0} AND RelationDataGUID = @RelationDataGuid", 3),
					"TeamRoles", parameters);
				if (teamMemberRoles != null && teamMemberRoles.Length >= 1)
				{
					foreach (OutlookItem teamMemberRoleIndexItem in teamMemberRoles)
					{
						Guid groupGuid = (Guid)teamMemberRoleIndexItem["GroupGUID"];
						OutlookItem group = itemStore.LoadItem(
							groupGuid, "Groups");
						string groupName = group.GetString("FileAs");
						bool isPM = group.GetBoolean("IsPM").GetValueOrDefault(false);
						teamMember.AddRoleFromDataStore(groupGuid, groupName, isPM);
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Removes team from data store
		/// </summary>
		/// <param name="projectGuid">data store source to load team from</param>
		/// <param name="itemStore">item store</param>
		public static void DeleteFromStore(Guid projectGuid, IUserLicenseLocalItemStore itemStore)
		{
			Team team = Team.LoadFromStore(projectGuid, itemStore);
			// A project without team relations gives an empty Members, and then nothing is
			// written.
			if (team.Members == null || team.Members.Count < 1)
			{
				return;
			}

			// RemoveMember may remove entries from Members while this loop runs over its keys.
			// Here every member was loaded with alreadyInStore true, so each is only flagged and
			// the dictionary does not change.
			foreach (Guid member in team.Members.Keys)
			{
				team.RemoveMember(member);
			}
			team.UpdateStore(itemStore);
		}

		/// <summary>
		/// Adds default roles for user - information about roles comes from groups
		/// </summary>
		/// <param name="itemStore">item store</param>
		public void AddDefaultRolesFromGroups(ILocalItemStore itemStore)
		{
			foreach (TeamMember member in this.Members.Values)
			{
				if (member.IsCreating)
				{
					OutlookItem[] groups = new RelationsManager(itemStore).GetRelationItems(
						member.UserGuid, "GROUP");
					if (groups != null && groups.Length != 0)
					{
						foreach (OutlookItem group in groups)
						{
							// if member is in group - add as team role if role exists
							if (group.GetGuid("ItemGUID1").Equals(member.UserGuid))
							{
								OutlookItem groupItem = itemStore.LoadItem(
									(Guid)group["ItemGUID2"],
									"Groups");
									if (groupItem == null)
									{
										throw new jalsaRenDataException(string.Format("Failed to load group item by id {0}", group["ItemGUID2"]));
									}

								// A group gives a default role only if it has IsRole set. A PM
								// role is skipped when the team already has a PM, so adding a user
								// does not take the PM role from someone else.
								if (groupItem["IsRole"] != null && (bool)groupItem["IsRole"])
								{
                                    // issue when you add the same employee to 2 teams. The role is added automatically as Project Manager
                                    if (!(this.RolesCache[groupItem.ItemGuid].IsPM && HasProjectManager))
                                        member.AddRole(groupItem.ItemGuid, true);
                                }
							}
						}
					}
					// The flag is cleared once per member, so calling this again does not bring
					// back roles the user removed.
					member.IsCreating = false;
				}
			}
		}

		/// <summary>
		/// Updates data store by team data
		/// </summary>
		/// <param name="itemStore">item store</param>
		public void UpdateStore(IUserLicenseLocalItemStore itemStore)
		{
			foreach (TeamMember member in this.Members.Values)
			{
				member.UpdateStore(itemStore);
			}

			DataStorage.NotifyAboutDataUpdate();
		}

		/// <summary>
		/// Gets user's team membership count in the company item
		/// </summary>
		/// <param name="userGuid">user guid</param>
		/// <param name="itemStore">item store</param>
		/// <returns>count of user's team membership</returns>
		internal static int GetUserTeamsMembershipCount(Guid userGuid, ILocalItemStore itemStore)
		{
			return new RelationsManager(itemStore).GetCountRelatedItems(
				userGuid, "Projects", "TEAM");
		}

		/// <summary>
		/// Gets team count of the project item
		/// </summary>
		/// <param name="projectGuid">project Guid</param>
		/// <param name="itemStore">item store</param>
		/// <returns>team count of the project</returns>
		internal static int GetTeamCount(Guid projectGuid, ILocalItemStore itemStore)
		{
			return new RelationsManager(itemStore).GetCountRelatedItems(
				projectGuid, "Users", "TEAM");
		}

		/// <summary>
		/// Checks whether user can be removed from team of the project
		/// </summary>
		/// <param name="itemStore">item store</param>
		/// <param name="projectGuid">project Guid</param>
		/// <param name="userGuid">user Guid</param>
		/// <returns>true if user can be removed, otherwise false</returns>
		internal static bool CanRemoveUserFromTeam(
			IUserLicenseLocalItemStore itemStore, Guid projectGuid, Guid userGuid)
		{
			// Removal needs both permission checks; if either fails the user is told and false is
			// returned before assignments are checked.
			if (!Permissions.CanDeleteRelationWithUser(itemStore, userGuid, "Projects")
				|| !Permissions.CanRemoveRelationWithPrivateItem(itemStore, projectGuid, "Projects", userGuid))
			{
				MessageBoxHelper.Inform(
					StaticCachedResourceStringManager.GetResourceString(typeof(Team).Assembly, "WARN_CannotRemoveTeamMember"),
					System.Windows.Forms.MessageBoxButtons.OK);
				return false;
			}

			if (HasUserAssignmentInProject(itemStore, projectGuid, userGuid))
			{
				MessageBoxHelper.Inform(
					string.Format(StaticCachedResourceStringManager.GetResourceString(
									typeof(Team).Assembly,
									"WARN_CannotRemoveTeamMember_HoursExist"),
								GetNameFromUserItem(itemStore, userGuid)),
					System.Windows.Forms.MessageBoxButtons.OK);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks whether user has assignments in the project
		/// </summary>
		/// <param name="itemStore">item store</param>
		/// <param name="projectGuid">project Guid</param>
		/// <param name="userGuid">user Guid</param>
		/// <returns>true if user has assignments, otherwise false</returns>
		internal static bool HasUserAssignmentInProject(
			ILocalItemStore itemStore, Guid projectGuid, Guid userGuid)
		{
			// Any non-null result counts as an assignment, even an empty one.
			return new ProjectAssignmentHelper(itemStore).GetProjectAssignments(
					projectGuid, userGuid) != null;
		}
		#endregion public

		private static string GetNameFromUserItem(ILocalItemStore itemStore, Guid userGuid)
		{
			OutlookItem userItem = itemStore.LoadItem(userGuid, "Users");
			string ret = userItem.GetString("FileAs");
			return ret;
		}

		#region member
		/// <summary>
		/// Team member - user who is part of a team
		/// </summary>
		public class TeamMember
		{
            #region privates
            private readonly Team team;
			private readonly bool alreadyInStore;
			private Guid userGuid;
			private readonly string userName;
			private readonly IDictionary<Guid, TeamRole> roles;
			private readonly bool showInWizard;
			#endregion privates

		    private TeamMember()
		    {
		        
		    }
            /// <summary>
            /// Creates instance
            /// </summary>
            /// <param name="userGuid">id of corresponding jalsaRen user instance</param>
            /// <param name="userName">user name of corresponding jalsaRen user instance</param>
            /// <param name="showInWizard">show in wizard</param>
			public TeamMember(Guid userGuid, string userName, bool showInWizard)
			{
				this.alreadyInStore = false;
				this.DeleteInStore = false;
				this.userGuid = userGuid;
				this.userName = userName;
				this.roles = new Dictionary<Guid, TeamRole>();
				this.showInWizard = showInWizard;
			}

			/// <summary>
			/// Creates instance
			/// </summary>
			public TeamMember(Team team, Guid userGuid, string userName, bool AlreadyInStore, bool showInWizard)
			{
				this.team = team;
				this.alreadyInStore = AlreadyInStore;
				this.DeleteInStore = false;
				this.userGuid = userGuid;
				this.userName = userName;
				this.roles = new Dictionary<Guid, TeamRole>();
				this.showInWizard = showInWizard;
			}

			/// <summary>
			/// Id of corresponding jalsaRen user instance
			/// </summary>
			public Guid UserGuid
			{
				get { return this.userGuid; }
			}

			/// <summary>
			/// User name of corresponding jalsaRen user instance
			/// </summary>
			public string UserName
			{
				get { return this.userName; }
			}

			/// <summary>
			/// Set to true if this instance should be removed from data store
			/// </summary>
			public bool DeleteInStore { get; set; }

			/// <summary>
			/// Returns true if this instance represents user already in team
			/// </summary>
			public bool AlreadyInStore
			{
				get { return this.alreadyInStore; }
			}

			/// <summary>
			/// Returns true if this instance is new (has just been created but not saved by afcing project)
			/// </summary>
			public bool IsCreating { get; set; }

			/// <summary>
			/// Shows if should be shown in wizard
			/// </summary>
			public bool ShowInWizard
			{
				get { return this.showInWizard; }
			}

			/// <summary>
			/// Returns all roles
			/// </summary>
			internal IDictionary<Guid, TeamRole> Roles
			{
				get { return this.roles; }
			}

			/// <summary>
			/// Add role with representing group or remove role from represting group
			/// </summary>
			/// <param name="roleGuid">corresponding jalsaRen group instance id</param>
			/// <param name="add">adds role if this parameter is TRUE</param>
			/// <returns></returns>
			public bool AddRole(Guid roleGuid, bool add)
			{
				if (add)
				{
					bool allow = true;
					// Only roles listed in the Groups folder with IsRole = 1 can be granted; any
					// other guid returns false and changes nothing.
					if (!this.team.RolesCache.ContainsKey(roleGuid))
					{
						return false;
					}
					// Only one unflagged PM is allowed. The host handler decides: when it returns
					// true the current PM's role is flagged for deletion and the new PM takes
					// over; with no handler, or a false result, the role is refused.
					if (this.team.RolesCache[roleGuid].IsPM && this.team.HasProjectManager)
					{
						// project mamager already exist - ask error handler
						allow = this.team.FireAddMemberRoleError(TeamChangeErrorType.AlreadyHasProjectManager);
						if (allow)
						{
							// This flags the role on the current ProjectManager, which is the
							// first non-deleted member holding a PM role; if that member is this
							// one, re-adding its own PM role flags it and the code further down
							// clears the flag again.
							this.team.ProjectManager.Roles[roleGuid].DeleteFromStore = true;
						}
					}
					if (!this.roles.ContainsKey(roleGuid))
					{
						if (allow)
						{
							if (!this.team.RolesCache.ContainsKey(roleGuid))
							{
								return false;
							}
							// Each member gets its own copy of the cached role, so flags set on
							// one member's role do not reach other members or the cache.
							this.roles.Add(roleGuid, this.team.RolesCache[roleGuid].CloneRole());
						}
						else
						{
							return false;
						}
					}
					else
					{
						// Re-adding a role that was flagged for deletion only clears the flag, so
						// the stored item is kept and is neither deleted nor recreated.
						this.roles[roleGuid].DeleteFromStore = false;
					}
				}
				else if (!add && this.roles.ContainsKey(roleGuid))
				{
					// Removing a stored role only flags it until UpdateStore; a role that only
					// exists in memory is dropped at once. Removing a role the member lacks does
					// nothing and still returns true.
					if (this.roles[roleGuid].AlreadyInStore)
					{
						this.roles[roleGuid].DeleteFromStore = true;
					}
					else
					{
						this.roles.Remove(roleGuid);
					}
				}
				return true;
			}

			/// <summary>
			/// Used by LoadFromStore to add role to team member
			/// </summary>
			/// <param name="roleGuid"></param>
			/// <param name="roleName"></param>
			/// <param name="isPM"></param>
			public void AddRoleFromDataStore(Guid roleGuid, string roleName, bool isPM)
			{
				if (!this.roles.ContainsKey(roleGuid))
				{
					this.roles.Add(roleGuid, new TeamRole(roleGuid, roleName, true, isPM));
				}
			}

			/// <summary>
			/// Checks whether user has role
			/// </summary>
			/// <param name="roleGuid"></param>
			public bool IsInRole(Guid roleGuid)
			{
				return this.roles.ContainsKey(roleGuid) && !this.roles[roleGuid].DeleteFromStore;
			}

			/// <summary>
			/// Returns true if this instance is project manager
			/// </summary>
			public bool IsProjectManager
			{
				get
				{
					foreach (TeamRole role in this.roles.Values)
					{
						if (role.IsPM && !role.DeleteFromStore)
						{
							return true;
						}
					}
					return false;
				}
			}

			/// <summary>
			/// Updates store
			/// </summary>
			public void UpdateStore(IUserLicenseLocalItemStore itemStore)
			{
				if (this.alreadyInStore && this.DeleteInStore)
				{
					this.DeleteFromStore(itemStore);
				}
				else
				{
					// update data store
					Guid relationDataGuid = this.GetRelationDataGuid(itemStore);
					
					Guid currentUserGuid = PermissionsManager.Create(itemStore).UserGuid;
					foreach (TeamRole role in this.roles.Values)
					{
						if (!role.AlreadyInStore || role.DeleteFromStore)
						{
							if (role.AlreadyInStore && role.DeleteFromStore)
							{
								DbQueryParameter[] parameters = {

									new DbQueryParameter("@GroupGUID", role.RoleGuid),
									new DbQueryParameter("@RelationDataGUID", relationDataGuid) };

								OutlookItem[] teamMemberRoleItems = itemStore.SearchItems(
									string.Format("ItemState <> {0} AND GroupGUID = @GroupGUID AND RelationDataGUID = @RelationDataGUID", 3),
									"TeamRoles", parameters);
								if (teamMemberRoleItems == null || teamMemberRoleItems.Length < 1)
								{
									throw new jalsaRenDataException("Team member role not found!");
								}

								itemStore.DeleteItemWithRelations(
									teamMemberRoleItems[0].ItemGuid, teamMemberRoleItems[0].FolderName);

								// also remove supervisor relation in this project(twice if both)
								if (role.IsPM)
								{
									RelationsManager relationsMgr = new RelationsManager(itemStore);
									OutlookItem[] projectSupervisorItems = relationsMgr.GetRelationItems(
										this.team.ProjectGuid,
										this.userGuid,
										"SUPERVISOR",
										false);
									if (projectSupervisorItems != null && projectSupervisorItems.Length >= 1)
									{
										relationsMgr.RemoveRelations(projectSupervisorItems);
									}
								}
							}
							else if (!role.DeleteFromStore)
							{
								OutlookItem teamMemberRoleItem = new OutlookItem(
									"TeamRoles");
								teamMemberRoleItem["RelationDataGUID"] = relationDataGuid;
								teamMemberRoleItem["GroupGUID"] = role.RoleGuid;

								ItemManager.SetCreatedItemCompulsoryFields(teamMemberRoleItem, currentUserGuid);
								ItemManager.SetChangedItemCompulsoryFields(teamMemberRoleItem, currentUserGuid);
								itemStore.SaveItem(teamMemberRoleItem);

								// also add supervisor relation in this project
								if (role.IsPM)
								{
									Relation relation = new UniqueRelation(
										this.team.ProjectGuid,
										this.userGuid,
										"Projects",
										"Users",
										currentUserGuid,
										"SUPERVISOR");
									relation.SaveRelation(itemStore);
								}
							}
						}
					}
				}
			}

			#region privates
			/// <summary>
			/// Loads or creates TRelation (corresponding team - user relation) 
			/// </summary>
			/// <returns></returns>
			private Guid GetRelationDataGuid(IUserLicenseLocalItemStore itemStore)
			{
				Guid ret;
				// A member not yet in the store gets a new TEAM relation on every call, so a
				// second UpdateStore on the same instance saves the relation again, because
				// alreadyInStore is readonly and stays false.
				if (!this.alreadyInStore)
				{
					UniqueRelation relation = new UniqueRelation(
						this.team.ProjectGuid, this.userGuid, "Projects", "Users", PermissionsManager.Create(itemStore).UserGuid, "TEAM");
					relation.SaveRelation(itemStore);
					ret = relation.RelationDataGuid;
				}
				else
				{
					OutlookItem[] teamRelationIndexItems = new RelationsManager(itemStore).GetRelationItems(
						this.userGuid, this.team.ProjectGuid, "TEAM", false);
					// A member loaded as stored must have its TEAM relation; if it is gone this
					// throws and the save stops.
					if (teamRelationIndexItems == null || teamRelationIndexItems.Length < 1)
					{
						throw new jalsaRenDataException("Team relation not found!");
					}
					OutlookItem teamRelationIndexItem = teamRelationIndexItems[0];
					ret = teamRelationIndexItem.GetGuid("RelationDataGUID").Value;
				}
				return ret;
			}

			/// <summary>
			/// Deletes team member from data store
			/// </summary>
			private void DeleteFromStore(IUserLicenseLocalItemStore itemStore)
			{
				// The relation must be read before the TEAM relation is removed below, because the
				// role items are found through its RelationDataGUID.
				Guid relationDataGuid = this.GetRelationDataGuid(itemStore);
				bool isPM = false;

				// remove TeamRoles
				foreach (TeamRole role in this.roles.Values)
				{
					if (role.AlreadyInStore)
					{
						if (role.IsPM)
						{
							isPM = true;
						}
						DbQueryParameter[] parameters = { new DbQueryParameter("@GroupGUID", role.RoleGuid), new DbQueryParameter("@RelationDataGUID", relationDataGuid) };
						OutlookItem[] teamMemberRoleItems = itemStore.SearchItems(
							string.Format("ItemState <> {0} AND GroupGUID = @GroupGUID AND RelationDataGUID = @RelationDataGUID", 3),
							"TeamRoles", parameters);
						if (teamMemberRoleItems != null && teamMemberRoleItems.Length >= 1)
						{
							itemStore.DeleteItemWithRelations(
								teamMemberRoleItems[0].ItemGuid, teamMemberRoleItems[0].FolderName);
						}
					}
				}

				// remove TRelation (team relation between team and project)
				RelationsManager relationsMgr = new RelationsManager(itemStore);
				OutlookItem[] teamRelationIndexItems = relationsMgr.GetRelationItems(
					this.team.ProjectGuid, this.userGuid, "TEAM", false);
				if (teamRelationIndexItems != null && teamRelationIndexItems.Length != 0)
				{
					relationsMgr.RemoveRelations(teamRelationIndexItems);
				}

				// remove supervisor relation (twice if both)
				if (isPM)
				{
					OutlookItem[] projectSupervisorItems =
						relationsMgr.GetRelationItems(
							this.team.ProjectGuid, this.userGuid,
							"SUPERVISOR", false);
					if (projectSupervisorItems == null || projectSupervisorItems.Length < 1)
					{
						return;
					}
					relationsMgr.RemoveRelations(projectSupervisorItems);
				}
			}
			#endregion privates
		}
        /// <summary>
		/// Team member 2 - view team members
		/// </summary>
		public class TeamMember2
        {
            #region privates
            private string userName;
            private string roleName;
            #endregion privates

            public TeamMember2(string pUserName, string pRoleName)
            {
                this.userName = pUserName;
                this.roleName = pRoleName;
            }

            public string UserName
            {
                get { return this.userName; }
            }

            public string RoleName
            {
                get { return this.roleName; }
            }
        }

        #endregion member
    }
}
