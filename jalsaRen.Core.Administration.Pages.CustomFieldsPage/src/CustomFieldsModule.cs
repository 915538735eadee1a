using System.Linq;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.CustomFieldsPage
{
	/// <summary>
	/// Registers the custom fields page with the administration shell.
	/// </summary>
	public class CustomFieldsModule : AdministrationModule
	{
		public override string ModuleIconName => "Administration_CustomFields";

		public override PageTypes PageType => PageTypes.CustomFields;

		public override AdminPageEditAbilityEnum EditAbility => AdminPageEditAbilityEnum.New | AdminPageEditAbilityEnum.Edit | AdminPageEditAbilityEnum.Delete;

		/// <summary>
		/// Fields can be shown in the general section only for object types that are modules (they
		/// have an item form with that section).
		/// </summary>
		public static bool IsGeneralSectionAbleModule(jalsaRenWSManagementStore itemStore, int objectTypeId)
		{
			var objectType = itemStore.SearchItems("ObjectTypeID = @ObjectTypeID", "ObjectTypes",
				new DbQueryParameter("@ObjectTypeID", objectTypeId).ConvertToArray()).FirstOrDefault();
			return objectType != null && objectType.GetBoolean("IsModule", false).Value;
		}
	}
}
