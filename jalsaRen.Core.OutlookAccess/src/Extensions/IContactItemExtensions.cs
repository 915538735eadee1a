/*
 * Extends the contact field copy used during synchronization. After the shared copy, a profile
 * picture also has its pixel width and height written into two extra fields of the local item.
 */
using System;
using System.Drawing;
using System.IO;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Xml.SynchronizationSettings;

namespace jalsaRen.Core.OutlookAccess.Extensions
{
    public static class IContactItemExtensions
    {
        #region Extension copied from ContactItem
        public static void CopyDataIntoOutlookItemFromField(this IContactItem contactItem, OutlookField field, OutlookItem item, ILocalItemStore itemStore)
        {
            IItemBaseExtensions.CopyDataIntoOutlookItemFromField(contactItem, field, item, itemStore);
            // Only the profile picture gets extra handling. A DatabaseFieldName of ProfilePicture
            // produces the fields ProfilePictureWidth and ProfilePictureHeight.
            if (field.DatabaseFieldName == "ProfilePicture")
            {
                object image = contactItem[field.OutlookFieldName];
                // When the contact has no picture, the two size fields are left as they were
                // rather than set to zero.
                if (image != null)
                {
                    int imageWidth, imageHeight;
                    GetImageSize((byte[])image, out imageWidth, out imageHeight);
                    item[$"{field.DatabaseFieldName}Width"] = imageWidth;
                    item[$"{field.DatabaseFieldName}Height"] = imageHeight;
                }
            }
        }

        private static void GetImageSize(byte[] bytes, out int width, out int height)
        {
            // A size of 0 by 0 is the result when the bytes cannot be decoded as an image. The
            // error is logged and not rethrown, so an unreadable picture does not stop the copy.
            width = height = 0;
            try
            {
                using (var ms = new MemoryStream(bytes))
                {
                    var img = Image.FromStream(ms);
                    width = img.Width;
                    height = img.Height;
                }
            }
            catch (Exception exc)
            {
                Logger.LogError("Unable to get image size", exc);
            }
        }
        #endregion
    }
}
