using System;
using System.Collections.Generic;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Xml.Actions;
using Action = jalsaRen.Core.Xml.Actions.Action;
using System.Collections;

namespace jalsaRen.Core.Interfaces
{
    /// <summary>
    /// This enumeration serves for setting up the time when the action will be performed.
    /// </summary>
    public enum ActionEventType
    {
        /// <summary>
        /// Action launches when item is to perform saving.
        /// </summary>
        OnValueChanging,
        /// <summary>
        /// Action launches after changing a value in combo or listbox control.
        /// </summary>
        OnValueChanged,
        /// <summary>
        /// Action launched when item is about to saved.
        /// </summary>
        OnSaving, 
        /// <summary>
        /// Action launched after item is saved.
        /// </summary>
        OnSaved,
        /// <summary>
        /// Action launched before item is opened.
        /// </summary>
        OnLoad, 
        /// <summary>
        /// Action launched when item is being opened.
        /// </summary>
        OnLoading
    }
    /// <summary>
    /// This interface describes provider of actions.
    /// </summary>
    public interface IActions
    {
        /// <summary>
        /// Parses the sequence of the command into the commands set divided by the ";" symbol
        /// </summary>
        /// <param name="command_sequence">Source command sequence</param>
        /// <returns>List of commands</returns>
        List<string> ParseCommandSequence(string command_sequence);
        /// <summary>
        /// Composes the command sequence from the commands list
        /// </summary>
        /// <param name="commands">Commands to be composed into the sequence</param>
        /// <returns>Composed string sequence</returns>
        string ComposeCommandSequence(List<string> commands);
        /// <summary>
        /// Gets the requirements associated with the specified item and event type combination.
        /// </summary>
        /// <param name="itemStore">Validation item store to read data from.</param>
        /// <param name="actionId"> name of the action to be obtained. Either this parameter or actionId parameter should be supplied.</param>
        /// <param name="eventType">Event type for which the requirements are to be read.</param>
        /// <param name="onlyRecurrent">if true, only recurrent requirements are observed; otherwise - the requirements in general.</param>
        /// <returns>An array of the requirements.</returns>
        Action[] GetRequirements(IItemStore itemStore, string actionId, ActionEventType eventType, bool onlyRecurrent);
        /// <summary>
        /// Gets the actions associated with the specified item and event type combination.
        /// </summary>
        /// <param name="itemStore">Validation item store to read data from.</param>
        /// <param name="actionId"> name of the action to be obtained. Either this parameter or actionId parameter should be supplied.</param>
        /// <param name="eventType">Event type for which the actions are to be read.</param>
        /// <param name="onlyRecurrent">if true, only recurrent actions are observed; otherwise - the actions in general.</param>
        /// <returns>An array of the actions.</returns>
        Action[] GetActions(IItemStore itemStore, string actionId, ActionEventType eventType, bool onlyRecurrent);
        /// <summary>
        /// Parses the command from parameter.
        /// </summary>
        /// <param name="parameter">Parameter to parse command from.</param>
        /// <returns>Command from the parameter.</returns>
        string ParseCommandFromParameter(string parameter);
        /// <summary>
        /// Replaces the jalsaRen system variables (such as "{SCALE}") in the parameter with their values.
        /// </summary>
        /// <param name="parameter">String parameter to analyze for variables.</param>
        /// <param name="items">Hashtable of items identified by type name.</param>
        /// <returns>The parameter with all variables replaced with their values.</returns>
        string ReplaceSystemVariables(string parameter, Hashtable items);
        /// <summary>
        /// Represents SQL prefix for the command parameter
        /// </summary>
        string SqlCommandPrefix { get;}
    }
}
