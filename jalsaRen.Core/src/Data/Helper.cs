using System;
using jalsaRen.Core.Exceptions;
using System.Threading;
using jalsaRen.Core.DataInterface;
     
namespace jalsaRen.Core.Data
{
    public class Helper
    {
      /// <summary>
      /// Keeps retrying BeginTransaction every 100 ms for as long as the store reports
      /// ANOTHER_TRANSACTION_ALIVE, with no upper bound. Any other failure is rethrown to the
      /// caller.
      /// </summary>
      public static void TryBeginTransaction(ILocalItemStore itemStore)
      {
         bool TryToBegin = true;
         while (TryToBegin)
         {
            try
            {
               itemStore.BeginTransaction();
               TryToBegin = false;
            }
            catch (jalsaRenSqlException ex)
            {
               if (ex.ErrorCode == SqlErrorCode.ANOTHER_TRANSACTION_ALIVE)
               {
                  Thread.Sleep(100);
               }
               else
               {
                  throw;
               }
            }
         }
      }
    }
}
