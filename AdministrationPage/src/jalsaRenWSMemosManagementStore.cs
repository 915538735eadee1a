using System;
using jalsaRen.Core.WebService;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.WSDataInterface;
using jalsaRen.Core.WSDataInterface.jalsaRenWS;

namespace AdministrationPage
{    
    public class jalsaRenWSMemosManagementStore : jalsaRenWSManagementStore
    {
        public jalsaRenWSMemosManagementStore(jalsaRenWSConnection connection)
            : base(connection)
        { }

        /// <summary>
        /// Returns all releases for inserted e-mail address
        /// </summary>
        public OutlookItem[] GetReleasesByCustomer(string userName)
        {
            try
            {
                connection.KeepAlive();

                /*Create User relation for search*/
                TableRelation usersRelation = new TableRelation();
                // The filter below names Email1Address, which is reached as a Users field through
                // this relation.
                usersRelation.TableName = "Users";
                usersRelation.RelationType = "GENERAL";
                usersRelation.Fields = new string[] { "Email1Address" };

                string escapedUserName = userName == null ? null : userName.Replace("'", "''");

                /*Call search*/
                /*Serach in Releases by e-mail address*/
                ItemResponse getReleasesResult = connection.WebService.SearchItemsIntoDataSet(connection.SID, "Releases", new RelatedTable[] { usersRelation }, null, String.Format("Email1Address='{0}'", escapedUserName), 0, 0, null);

                /*Convert result to list of items*/
                return GetItemsFromDataSet(getReleasesResult.Items, "Releases"); 
            }
            catch (Exception ex)
            {
                // Any failure, including from KeepAlive, is rethrown as StoreException with the
                // original kept as the inner exception.
                throw new StoreException("Cannot load customers.", ex);
            }
            
        }

        /// <summary>
        /// Registers new customer.
        /// Returns true if user is created.
        /// Other cases are handled by web service as exceptions.  
        /// </summary>
        public bool RegisterCustomer(string name, string email, string phone, string password)
        {
            connection.KeepAlive();

            GeneralResponse response = connection.WebService.RegisterCustomer(
                connection.SID,
                name,
                email,
                phone,
                password);

            // A code other than OK becomes an jalsaRenWSException carrying the service's description
            // and code. This method never returns false, and exceptions from KeepAlive or the call
            // itself pass through unwrapped.
            if (response.ReturnCode != enReturnCode.rcSuccess)
            {
                throw new jalsaRenWSException(response.Description, response.ReturnCode);
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Returns Name and Phone for inserted e-mail address (UserName)
        /// </summary>
        public bool GetCustomerAccountInfo(string userName, out string name, out string phone)
        {
            name = string.Empty;
            phone = string.Empty;

            connection.KeepAlive();

            GeneralResponse response = connection.WebService.GetCustomerAccountInfo(
                connection.SID,
                userName,
                out name,
                out phone);

            // The out values come from the service. The method returns true only when the code is
            // OK and throws otherwise.
            if (response.ReturnCode != enReturnCode.rcSuccess)
            {
                throw new jalsaRenWSException(response.Description, response.ReturnCode);
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Updates Account Info (Name and Phone on Users) by email address.
        /// </summary>        
        public GeneralResponse UpdateCustomerAccountInfo(string email, string newName, string newPhone)
        {
            try
            {
                connection.KeepAlive();

                // The response is returned as is. A code other than OK is not turned into an
                // exception here, so the caller must check ReturnCode. Only thrown exceptions are
                // wrapped.
                return connection.WebService.UpdateCustomerAccountInfo(
                    connection.SID,
                    email,
                    newName,
                    newPhone);

            }catch(Exception ex)
            {
                throw new StoreException("Cannot update account info", ex);
            }
        }

        /// <summary>
        /// Changes user's password.
        /// Returns false if the password could not be changed. 
        /// </summary>
        public bool ChangeCustomerPassword(string userName, string oldPassword, string newPassword)
        {
            try
            {
                connection.KeepAlive();

                GeneralResponse response = connection.WebService.ChangeCustomerPassword(
                    connection.SID,
                    userName,
                    oldPassword,
                    newPassword);

                // The jalsaRenWSException thrown here is caught by the block below, like any other
                // failure. Callers therefore only ever see false, with no reason given.
                if (response.ReturnCode != enReturnCode.rcSuccess)
                {
                    throw new jalsaRenWSException(response.Description, response.ReturnCode);
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
