/*
 * Loads an XML action definition stored on an item and picks out the actions registered for one
 * event type. It sorts them by type name into two groups, returned by GetRequirements and
 * GetActions. The other methods work on parameter strings. ParseCommandFromParameter strips the
 * "SQL#" prefix. ReplaceSystemVariables finds $name[column] tokens with ParseVariables, splits
 * each with VariableParser and substitutes the column value of the matching item.
 * ComposeCommandSequence and ParseCommandSequence pack a command list into "{SQL#...}" text and
 * split it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Xml.Actions;
using jalsaRen.Core.Interfaces;
using IItemStore = jalsaRen.Core.Interfaces.IItemStore;

namespace jalsaRen.StandardEdition.Actions
{
  public class ActionHandler : IActions
  {
    private const string SQL_COMMAND = "SQL#";

    public string SqlCommandPrefix
    {
      get { return SQL_COMMAND; }
    }

    /// <summary>
    /// Each call loads and parses the XML again through GetCustomActions. An event matches when the
    /// names of the two event types are equal as strings. "AreEqual" is left out when onlyRecurrent
    /// is true, the other two listed types are always kept, and any other type is skipped. With no
    /// match the result is an empty array.
    /// </summary>
    public jalsaRen.Core.Xml.Actions.Action[] GetRequirements(IItemStore itemStore, string actionId,
      ActionEventType eventType, bool onlyRecurrent)
    {
      ArrayList requirements = new ArrayList(10);

      CustomActions customActions = this.GetCustomActions(itemStore, actionId);

      if (customActions != null && customActions.EventList != null)
      {
        foreach (Event item in customActions.EventList)
        {
          if (item.Type.ToString() == eventType.ToString() && item.ActionList != null)
          {
            foreach (jalsaRen.Core.Xml.Actions.Action action in item.ActionList)
            {
              switch (action.Type)
              {
                case "AreEqual":
                  if (!onlyRecurrent)
                  {
                    requirements.Add(action);
                  }
                  break;
                case "CheckPresenceOfRelation":
                case "DatabaseFieldIsNotEmpty":
                  requirements.Add(action);
                  break;
              }
            }
          }
        }
      }

      return requirements.ToArray(typeof (jalsaRen.Core.Xml.Actions.Action)) as jalsaRen.Core.Xml.Actions.Action[];
    }

    /// <summary>
    /// Works like GetRequirements over a different set of type names. The four types listed before
    /// "LockItem" are dropped when onlyRecurrent is true, while "LockItem" is always kept.
    /// </summary>
    public jalsaRen.Core.Xml.Actions.Action[] GetActions(IItemStore itemStore, string actionId,
      ActionEventType eventType, bool onlyRecurrent)
    {
      ArrayList actions = new ArrayList(10);

      CustomActions customActions = this.GetCustomActions(itemStore, actionId);

      if (customActions != null && customActions.EventList != null)
      {
        foreach (Event item in customActions.EventList)
        {
          if (item.Type.ToString() == eventType.ToString() && item.ActionList != null)
          {
            foreach (jalsaRen.Core.Xml.Actions.Action action in item.ActionList)
            {
              switch (action.Type)
              {
                case "SendEmail":
                case "WriteJournalEntry":
                case "SetItemOwner":
                case "CreateTask":
                  if (!onlyRecurrent)
                  {
                    actions.Add(action);
                  }
                  break;
                case "LockItem":
                  actions.Add(action);
                  break;
              }
            }
          }
        }
      }

      return actions.ToArray(typeof (jalsaRen.Core.Xml.Actions.Action)) as jalsaRen.Core.Xml.Actions.Action[];
    }
		
    /// <summary>
    /// Returns the text after the prefix, so "SQL#select 1" gives "select 1"; null, empty or
    /// unprefixed input gives null.
    /// </summary>
    public string ParseCommandFromParameter(string parameter)
    {
      if (string.IsNullOrEmpty(parameter))
      {
        return null;
      }

      string command = null;
    
      if (parameter.StartsWith(SQL_COMMAND))
      {
        command = parameter.Substring(SQL_COMMAND.Length);
      }

      return command;
    }

    /// <summary>
    /// A token is replaced only when the hashtable holds an OutlookItem under its variable name;
    /// otherwise it stays in the text. Replace changes every copy of the token at once. If the
    /// column has no value, GetValue returns null and Replace removes the token.
    /// </summary>
    public string ReplaceSystemVariables(string parameter, Hashtable items)
    {
      if (parameter == null)
        return null;
      
      string[] variables = this.ParseVariables(parameter);

      if (variables != null)
      {
        VariableParser parser;
        OutlookItem item;
        foreach (string v in variables)
        {
          parser = new VariableParser(v);
          item = items[parser.VariableName] as OutlookItem;
          if (item != null)
          {
            parameter = parameter.Replace(v, this.GetValue(parser.ColumnName, item));
          }
        }
      }

      return parameter;
    }

    /// <summary>
    /// For ["A", "B"] the result is "{SQL#A}{SQL#B}"; a null or empty list gives an empty string.
    /// </summary>
    public string ComposeCommandSequence(List<string> commands)
    {
      if (commands == null || commands.Count == 0)
      {
        return string.Empty;
      }

      StringBuilder sb = new StringBuilder(256);

      foreach (string command in commands)
      {
        sb.Append("{").Append(SQL_COMMAND).Append(command).Append("}");
      }

      return sb.ToString();
    }

    public List<string> ParseCommandSequence(string command_sequence)
    {
      if (string.IsNullOrEmpty(command_sequence) || command_sequence.Trim().Length == 0 || !command_sequence.Contains(SQL_COMMAND))
      {
        return null;
      }

      // All braces are dropped, including any inside a command, before splitting on the prefix:
      // "{SQL#A}{SQL#B}" becomes "SQL#ASQL#B" and then ["A", "B"]. Text before the first prefix is
      // kept as a command of its own.
      string tmp = command_sequence.Replace("}", "").Replace("{", "");
      string[] commands = tmp.Split(new string[] { SQL_COMMAND }, StringSplitOptions.RemoveEmptyEntries);
      List<string> list = new List<string>(commands.Length);
      list.AddRange(commands);
    
      return list;
    }

    /// <summary>
    /// "ItemID" and "ParentID" are matched case-sensitively and read from the item's properties;
    /// any other name goes through the item's indexer.
    /// </summary>
    private string GetValue(string columnName, OutlookItem item)
    {
      if (columnName.Equals("ItemID"))
      {
        return item.ItemID;
      }
      if (columnName.Equals("ParentID"))
      {
        return item.ParentID;
      }
      object value = item[columnName];
      if (value != null)
      {
        return value.ToString();
      }
      return null;
    }

    private string[] ParseVariables(string parameter)
    {
      if (parameter == null)
        return null;

      List<string> list = new List<string>();
      
      char[] parameterChars = parameter.ToCharArray();
      
      int start = -1;

      for (int i = 0; i < parameterChars.Length; i++)
      {
        char c = parameterChars[i];

        // A later '$' restarts the token, so "$a$b[c]" yields only "$b[c]"; a ']' with no open '$'
        // is ignored.
        if (c.Equals('$'))
        {
          start = i;
        }
        else if (c.Equals(']') && start != -1)
        {
          list.Add(parameter.Substring(start, i - start + 1));
          start = -1;
        }
      }
      return list.ToArray();
    }
    
    private CustomActions GetCustomActions(IItemStore itemStore, string actionId)
    {
      // The Guid constructor throws if actionId is not a valid GUID string. Null is returned when
      // no item is found or it has no "Xml" value.
      jalsaRen.Core.Data.OutlookItem item = itemStore.LoadItem(new Guid(actionId), "Actions");

      if (item != null && item["Xml"] != null)
      {
        string xml = item["Xml"].ToString();
        return CustomActions.Load(xml);
      }

      return null;
    }

  }
}
