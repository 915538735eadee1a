/*
 * Exception that carries the offending BillingInformation text, both in its message and as a
 * property, when that value is not a GUID.
 */
using System;

namespace jalsaRen.Core.OutlookAccess.Exceptions
{
    public class BillingInformationNotGuidException : Exception
    {
        public BillingInformationNotGuidException(string billingInformation) : base($"BillingInformation value '{billingInformation}' is not GUID")
        {
            this.BillingInformation = billingInformation;
        }

        public string BillingInformation { get; private set; }
    }
}
