/*
 * Builds the XML sent to the service for one contact from a marketing list item. The constructor
 * copies fixed contact fields under the service's element names. It adds each additional-field
 * column that the list's default view defines, formatted by that column, and finally the flag
 * "rewrite" = "1". WriteXml emits one element per dictionary entry, in the dictionary's
 * enumeration order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Api.Emailkampanecz.Models
{
	[Serializable]
	[XmlRoot(ElementName = "contact", Namespace = "", IsNullable = false)]
	public class Contact : IXmlSerializable
	{
		private readonly Dictionary<string, string> data;

		public Contact(IItemStore itemStore, TableDefinition marketingListTableDefinition, OutlookItem marketingList)
		{
			if (itemStore == null)
				throw new ArgumentNullException("itemStore");
			if (marketingListTableDefinition == null)
				throw new ArgumentNullException("marketingListTableDefinition");
			if (marketingList == null)
				throw new ArgumentNullException("marketingList");

			// Convert.ToString turns a null field into an empty string, so every fixed element is
			// written even when the item lacks a value.
			data = new Dictionary<string, string>
			{
				{"name", Convert.ToString(marketingList["FirstName"])},
				{"last_name", Convert.ToString(marketingList["LastName"])},
				{"email", Convert.ToString(marketingList["Email1Address"])},
				{"company", Convert.ToString(marketingList["Company"])},
				{"phone", Convert.ToString(marketingList["Phone"])},
				{"addressstreet", Convert.ToString(marketingList["AddressStreet"])},
				{"addresspostalcode", Convert.ToString(marketingList["AddressPostalCode"])},
				{"addresscity", Convert.ToString(marketingList["AddressCity"])}
			};

			//Добавляем дополнительные поля
			foreach (var additionalFieldKey in marketingList.ColumnNames.Where(x => AdditionalFieldsManager.IsAdditionalFieldColumn(x)))
			{
				// Additional columns missing from the default view are skipped rather than
				// failing.
				var field = marketingListTableDefinition.DefaultView.GetColumn(additionalFieldKey);
				if (field != null)
					data.Add(additionalFieldKey, field.GetValueString(itemStore, marketingList.GetField(additionalFieldKey).Value));
			}

			// Added last, after all field data.
			data.Add("rewrite", "1");
		}

		private Contact()
		{
		}

		public string this[string fieldName]
		{
			get
			{
				// An unknown field name yields null instead of a KeyNotFoundException.
				if (!data.ContainsKey(fieldName))
					return null;

				return data[fieldName];
			}
		}


		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			throw new NotImplementedException();
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			foreach (var pair in data)
			{
				// The writer escapes values, so text such as "&" in a company name stays valid
				// XML.
				writer.WriteElementString(pair.Key, pair.Value);
			}
		}

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}
	}
}
