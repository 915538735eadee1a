using System;
using jalsaRen.Core;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.GUI.EventArgs;
using System.Runtime.InteropServices;

namespace welmeVia
{
	/// <summary>
	/// Okno, které je vlastním rodičem modulu (rozhraní pro přístup k událostem)
	/// </summary>
	[ComVisible( false )]
	public interface IItemParentControl
	{
		/// <summary>
		/// Událost způsobená při změně na OutlookItemu
		/// </summary>
		event EventHandler ItemChanged;

		/// <summary>
		/// Název podadresáře a jméno interního uživatele pro vytvoření připojeného objektu jalsaRen
		/// </summary>
		string FolderName
		{ 
			get;
		}

		/// <summary>
		/// EntryID aktuálního OutlookItemu
		/// </summary>
		string ItemId
		{ 
			get; 
		}

		/// <summary>
		/// Zda je polozka OutLookItem lokalne, odpovedne, originalni (true) nebo principalni (false) 
		/// </summary>
		bool ItemLocalyOriginated
		{ 
			get;
		}

		/// <summary>
		/// Zda je nove pripojeny objekt v jalsaRen nebo byl existujici nove pripojen.
		/// </summary>
		bool DataItemCreated
		{
			get;
		}

		/// <summary>
		/// Zda je polozka OutookItem editovatelna.
		/// </summary>
		bool ItemEditable
		{
			get;
		}

		/// <summary>
		/// Zda lze pridat relaci.
		/// </summary>
		bool CanAddRelation
		{
			get;
		}

		/// <summary>
		/// Zda je auto-synchronizacni (podle synchronization settings)
		/// </summary>
		bool Synchronized
		{
			get;
		}

		IRelationsControl RelationsControl
		{
			get;
			set;
		}

		/// <summary>
		/// Metoda zavolana z relacniho okna pri vytvareni noveho relacniho objektu
		/// </summary>
		/// <param name="sender">Odesilatel udalosti</param>
		/// <param name="args">Parametry propojeni s novym relacnim objektem</param>
		/// <returns>Zda pouzit daný relacní objekt i když nebyla potvrzena změna formovým manažerem</returns>
		bool OnLinkWithNew(object sender, LinkEventArgs args);

		/// <summary>
		/// Metoda zavolana z relacniho okna pri pridani existujiciho relacniho objektu
		/// </summary>
		/// <param name="sender">Odesilatel udalosti</param>
		/// <param name="args">Parametry propojeni s existujicim relacnim objektem</param>
		/// <returns>Zda pouzit daný relacní objekt i když nebyla potvrzena změna formovým manažerem</returns>
		bool OnLinkWithExisting(object sender, LinkEventArgs args);

		/// <summary>
		/// Metoda zavolana po zmene relacniho objektu
		/// </summary>
		/// <param name="sender">Odesilatel udalosti</param>
		/// <param name="args"></param>
		void OnLinkWithChange(object sender, RelationChangedEventArgs args);

		/// <summary>
		/// In the shown implementation it sends the update message to the item window at once,
		/// without waiting for the refresher.
		/// </summary>
		void Update();

	}
}
