/*
 * Declares a late-bound COM dispatch interface with two methods, each taking an action identifier
 * string and an untyped selected item.
 */
using System;
using System.Runtime.InteropServices;
using jalsaRen.Core;
using jalsaRen.Core.GUI;

namespace jalsaRen.Core.DocumentStub
{
    [Guid("ECA0D523-2CFA-4cbc-B26D-B9E3D13209B7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDocumentStub
    {
        /// <summary>
        /// COM clients can call by these dispatch IDs, so renumbering them breaks existing
        /// late-bound callers.
        /// </summary>
        [DispId(1)]
        void ToolbarAction(string ActionID, object SelectedItem);

        [DispId(2)]
        void MenuAction(string ActionID, object SelectedItem);
    }
}
