/*
 * Helpers for the Outlook side of synchronization: several methods just forward to the core
 * utility class, two copy mapped field values between an Outlook item and a data-interface item in
 * opposite directions, one asks the remoted permission manager whether the current user may view a
 * folder, and one deletes an Outlook item found by its BillingInformation field. Both copy methods
 * walk the same field list from the synchronization settings, so one field map serves both
 * directions.
 */
using System;

using JalsarenCore = jalsaRen.Core;
using Microsoft.Office.Interop.Outlook;
using System.Collections.Generic;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Remoting;

namespace jalsaRen.Core.OutlookAccess
{
	public enum MailDirection
	{
		Incoming,
		Outgoing,
		Unknown
	}

	public class Utility
	{
		/// <summary>
		/// CopyItemInfo writes null instead of a date whenever an Outlook date equals this value.
		/// </summary>
		static readonly DateTime officeDateTimeUnspecified = new DateTime(4501, 1, 1);
		/// <summary>
		/// The private constructor means the class is used only through its static members.
		/// </summary>
		Utility(){ }

		public static bool IsGuid( string value )
		{
			return JalsarenCore.Utility.IsGuid( value );
		}

		public static bool IsInsideOutlook()
		{
			return JalsarenCore.Utility.IsInsideOutlook();
		}

		public static string IsNullOrEmpty( string emptyValue, string part1, string part2 )
		{
			return JalsarenCore.Utility.IsNullOrEmpty( emptyValue, part1, part2 );
		}

		public static bool Is64Bit()
		{
			return JalsarenCore.Utility.Is64Bit();
		}

		public static void CopyItemInfo( OutlookItem diItem, ItemBase olItem, Xml.SynchronizationSettings.OutlookSynchronization synchronization )
		{
			for( int i = 0; i < synchronization.Fields.Length; i++ )
			{
				string fieldName = synchronization.Fields[ i ].OutlookFieldName;
				object fieldValue = olItem[ fieldName ];

				// Enum values are stored as integers, and a missing Outlook value becomes DBNull
				// so the database field is cleared.
				if ( fieldValue != null && fieldValue.GetType().IsEnum )
					diItem[ synchronization.Fields[ i ].DatabaseFieldName ] = (int)fieldValue;
				else if ( fieldValue != null && fieldValue.GetType().Equals( typeof( DateTime ) ) )
				{
					DateTime dateValue = (DateTime)fieldValue;
					if ( dateValue == officeDateTimeUnspecified )
						fieldValue = null;

					diItem[ synchronization.Fields[ i ].DatabaseFieldName ] = fieldValue;
				}
				else if ( fieldValue == null )
					diItem[ synchronization.Fields[ i ].DatabaseFieldName ] = System.DBNull.Value;
				else
					diItem[ synchronization.Fields[ i ].DatabaseFieldName ] = fieldValue;
			}
		}

		public static void CopyJalsarenItemInfo( OutlookItem diItem, ItemBase olItem, Xml.SynchronizationSettings.OutlookSynchronization synchronization )
		{
			// Nothing is converted in this direction: each database value is assigned to the
			// Outlook field as it is.
			for( int i = 0; i < synchronization.Fields.Length; i++ )
				olItem[ synchronization.Fields[ i ].OutlookFieldName ] = diItem[ synchronization.Fields[ i ].DatabaseFieldName ];
		}

		public static bool CheckPermissions( string folder )
		{
			IPermissionManager permissionManager = RemoteObject<Remoting.PluginManager>.Instance.PermissionManagerInterface;
			// The probe item carries only the folder as its parent and the current user as its
			// owner, which is what the view check is asked about.
			OutlookItem checkPermissions = new OutlookItem();
			checkPermissions.ParentID = folder;
			checkPermissions[ "OwnerGUID" ] = permissionManager.UserItem.ItemID;

			return( permissionManager.RequestModulePermission( ModulePermission.mpView, checkPermissions ) );
		}

		public static void RemoveItemFromOutlook( string ItemID, JalsarenCore.OutlookAccess.Folders.FolderBase olFolder )
		{
			JalsarenCore.OutlookAccess.ItemBase jalsaRenItem = null;
			
			try
			{
				// The item ID is placed inside a filter on BillingInformation, and the match
				// found, if any, is removed.
				jalsaRenItem = olFolder.Find( string.Format( "[BillingInformation] = '{0}'", ItemID ) );

				if( jalsaRenItem != null )
					jalsaRenItem.Remove();
			}
			catch( System.Exception ex )
			{
				// Failures are logged and not rethrown, so the caller gets no signal that the
				// removal failed.
				JalsarenCore.Logger.LogEntry( "Cannot remove the item from Outlook.\r\n" + ex.ToString(), Enums.LogEntryType.leError );
			}
			finally
			{
				if( jalsaRenItem != null )
				{
					// The found item is disposed even after an error so it is released.
					jalsaRenItem.Dispose();
					jalsaRenItem = null;
				}
			}
		}
	}
}
