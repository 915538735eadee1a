using System;
using DevExpress.XtraEditors.Registrator;

namespace jalsaRen.Core.GUI.Common.Helpers
{
    /// <summary>
    /// Contains tools to register new <see cref="DevExpress.XtraEditors"/> editor by inheritance from already registered editor.
    /// </summary>
    public static class EditorRegistrationHelper
    {
        /// <summary>
        /// Provides registration of the editor with specified name using registration of already registered ancestor editor.
        /// </summary>
        /// <param name="editorName">The name of custom implemented editor.</param>
        /// <param name="editorType">The type of custom implemented editor.</param>
        /// <param name="repositoryItemType">The type of custom implemented repository item.</param>
        /// <param name="ancestorEditorName">The name of already registered ancestor editor.</param>
        public static void Register(string editorName, Type editorType, Type repositoryItemType, string ancestorEditorName)
        {
            // Repeated registration is a no-op, so static constructors can call this freely.
            if (EditorRegistrationInfo.Default.Editors.Contains(editorName))
                return;

            // The ancestor must already be registered, because its view-info type and painter are
            // reused for the new editor.
            if (!EditorRegistrationInfo.Default.Editors.Contains(ancestorEditorName))
                throw new InvalidOperationException($"Ancestor of editor with '{ancestorEditorName}' name is not registered yet.");

            EditorClassInfo ancestorRegistrationInfo = EditorRegistrationInfo.Default.Editors[ancestorEditorName];
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(editorName, editorType, repositoryItemType, ancestorRegistrationInfo.ViewInfoType, ancestorRegistrationInfo.Painter, true));
        }
    }
}
