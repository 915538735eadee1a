/*
 * Exposes a read-only error message text from a wizard page.
 */
using System;

namespace jalsaRen.Core.Administration.Wizard.Interfaces
{
    interface IErrorMessageContainingWizardPage
    {
        String ErrorMessage { get; }
    }
}
