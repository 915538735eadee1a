/*
 * Keeps several ContactEdit controls in step: each added editor's OptionValueChanged event goes to
 * one handler, which copies the new value into every other registered editor whose SelectedOption
 * equals the changed option. Dispose unsubscribes the handler and empties the list.
 */
using System;
using System.Collections.Generic;

namespace jalsaRen.Core.GUI;

public class ContactEditValuesSynchronizer : IDisposable
{
    private readonly List<ContactEdit> contactEditors = new List<ContactEdit>();

    public void Add(ContactEdit contactEdit)
    {
        contactEdit.OptionValueChanged += OptionValueChanged;
        contactEditors.Add(contactEdit);
    }

    private void OptionValueChanged(ContactEdit sender, string selectedOption, string optionValue)
    {
        foreach (ContactEdit editor in contactEditors)
        {
            // The sender is skipped so the value is not written back into the editor that raised
            // it; editors with no selected option are never updated.
            if (editor != sender && editor.SelectedOption != null && editor.SelectedOption.Equals(selectedOption))
            {
                editor.SetControlValue(optionValue);
            }
        }
    }

    public void Dispose()
    {
        if (contactEditors != null)
        {
            foreach (ContactEdit contactEditor in contactEditors)
            {
                if (contactEditor != null)
                {
                    contactEditor.OptionValueChanged -= OptionValueChanged;
                }
            }
            contactEditors.Clear();
        }
    }
}
