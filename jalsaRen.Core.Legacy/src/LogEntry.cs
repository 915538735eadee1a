/*
 * One log record, which Logger appends to the log as an XML fragment and which ToString turns into
 * a single line.
 */
using jalsaRen.Core.Enums;
using System;
using System.Xml.Serialization;
using System.IO;

namespace jalsaRen.Core
{
  [Serializable]
  public class LogEntry
  {
    [XmlElement]
    public string Message;
    [XmlElement(IsNullable = true)]
    public string Exception;
    [XmlElement]
    public LogEntryType LogEntryType;
    [XmlElement]
    public DateTime DateTime;

    public void WriteAsXml(StreamWriter writer)
    {
      // An unset time is replaced by the current time and kept, so later writes of the same entry
      // show the same time.
      this.DateTime = this.DateTime == DateTime.MinValue ? DateTime.Now : this.DateTime;

      writer.WriteLine("\t<LogEntry>");
      writer.WriteLine("\t\t<Message>{0}</Message>", this.Message);
      writer.WriteLine("\t\t<Exception>{0}</Exception>", this.Exception);
      // The type is written as its numeric value, while ToString uses the enum name.
      writer.WriteLine("\t\t<LogEntryType>{0}</LogEntryType>", ((int)LogEntryType).ToString());
      writer.WriteLine("\t\t<DateTime>{0}</DateTime>", DateTime.ToString());
      writer.WriteLine("\t</LogEntry>");
    }

    public override string ToString()
    {
      DateTime = DateTime == DateTime.MinValue ? DateTime.Now : DateTime;
      return String.Format(@"[{0}] {1} {2}", LogEntryType.ToString(), DateTime, Message);
    }
  }
}
