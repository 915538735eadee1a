/*
 * Describes a synchronization field by its name alone. The constructor rejects a null or empty
 * name with ArgumentNullException, and the name can't be changed from outside the class
 * afterwards.
 */
using System;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Exceptions;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems.SynchronizationFields
{
    public class WorkflowField : ISynchronizationField
    {
        public WorkflowField(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException(nameof (fieldName));
            }

            FieldName = fieldName;
        }

        public string FieldName { get; private set; }
    }
}
