/*
 * Prints a set of Outlook items as one landscape document laid out by an XML template.
 * CreateDocument sets colours, a Tahoma base font and top line alignment, then lets the base Link
 * build the document through the CreateDetail override. CreateDetail walks the template once per
 * item. It draws titles and item values through ShowElement, and related-item tables through
 * ShowTable. All three move down the page through the shared _currentTop, which
 * IncrementCurrentTop advances by the height of whatever font graph.Font holds at that moment.
 * ShowElement and ShowTable each rebuild graph.Font from _oldFont, so template font sizes are
 * offsets from the base font and never build on each other.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Xml;
using System.IO;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using jalsaRen.Core;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Data;
using jalsaRen.Core.CachedDataInterface;

namespace jalsaRen.StandardEdition.Printing
{
    /// <summary>
    /// This is a class for printing list of OutlookItems
    /// </summary>
    public class MultipleSelectPrint : DevExpress.XtraPrinting.Link
    {

        /// <summary>
        /// Vertical drawing position in the detail area, in the graph's units. It is set to 0 at
        /// the start of CreateDetail and only grows afterwards.
        /// </summary>
        internal int _currentTop = 0;
        internal OutlookItem[] _selectedItems;
        /// <summary>
        /// Read at each ElementLine end tag to decide whether that line moves the position down.
        /// </summary>
        internal bool _elementPrinted = false;
        // Font which has been using at the beginning [for example is default]
        internal System.Drawing.Font _oldFont;
        /// <summary>
        /// Names the template file: _folder + ".xml" in the install folder.
        /// </summary>
        internal string _folder; 
        /// <summary>
        /// This function puts set of selected messags's properties into the graph
        /// </summary>
        /// <param name="selectedItems">set of Outlook Messages</param>
        /// <param name="folder">Indicated the template for printing: Contact or RelatedObject or Addon</param>
        public MultipleSelectPrint(OutlookItem[] selectedItems,string folder)
        {
            _selectedItems = selectedItems;
            _folder = folder;
        }
        public override void CreateDocument(PrintingSystem  ps)
        {
            // With a null printing system, nothing is set up and no document is built.
            if(ps != null)
            {
                this.Landscape = true;
                BrickGraphics graph = ps.Graph;
                graph.BackColor = System.Drawing.Color.White;
                graph.BorderColor = System.Drawing.Color.Black;
                _oldFont = new System.Drawing.Font("Tahoma",graph.DefaultFont.Size,graph.DefaultFont.Style);
                graph.Font = _oldFont;
                // Near line alignment places text at the top of its rectangle, so multi-line
                // rectangles fill from the top down.
                graph.StringFormat = graph.StringFormat.ChangeLineAlignment(System.Drawing.StringAlignment.Near);
                base.CreateDocument(ps);
            }                                                                                           
        }          
        
 
        //Function reads specified Value for one defined OutlookItem
        private string valueReader(OutlookItem oneOutlookItem,string nameOfColumn)
        {
            // The template text is used as a column name on the item. A missing value prints as an
            // empty string instead of throwing.
            if (oneOutlookItem[nameOfColumn] == null)
            {
                return "";
            }
            else
            {
                return oneOutlookItem[nameOfColumn].ToString();
            }
        }
        protected override void CreateDetail(BrickGraphics graph)
        {
            // Starting from 0 makes each document lay out from the top, and the first step leaves
            // one line above the first item.
            _currentTop = 0;
            IncrementCurrentTop(graph);
            int leftX,fontSize;
            bool fontBold, linePrinted = false;
            string valueOfElement;
            // myTable and ds are handed to ShowTable, which replaces them with its own values. The
            // item store and relations manager are shared by every table of every item.
            TableDefinition myTable = new TableDefinition();
            DataSet ds = new DataSet();
            ILocalItemStore itemStore = new CachedItemStore(jalsaRen.Core.Data.DataStorage.LocalItemStore, null );
            jalsaRenRelationsManager rm = new jalsaRenRelationsManager(itemStore);
            // loading printable form [xml-file]
            string printFormName = _folder+".xml";
            // Example: a _folder of "Contact" reads Contact.xml from
            // ApplicationSettings.InstallPath.
            string fullPrintingPath = ApplicationSettings.InstallPath + "\\" + printFormName;
            if (!File.Exists(fullPrintingPath))
            {
                // A missing template stops printing before anything is drawn.
                throw new Exception("Pattern not found: can't print.");
            }
            _elementPrinted = true;
            foreach(OutlookItem oneMessage in _selectedItems)
            {
                // Reading from XML File            
                XmlTextReader reader = new XmlTextReader(fullPrintingPath);
                // With no resolver, external resources referenced by the template are not fetched.
                reader.XmlResolver = null;
                try
                {
                    while (reader.Read())
                    {
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element: // The node is an element.
                                switch (reader.Name.ToString())
                                {                              
                                    case "ElementLine":
                                        // linePrinted records whether any element on the current
                                        // line has been drawn yet.
                                        linePrinted = false;

                                        // Convert.ToBoolean of a missing attribute (null) is
                                        // false, so an absent addBlankLine adds no blank line.
                                        if (Convert.ToBoolean(reader["addBlankLine"]))
                                        {
                                            IncrementCurrentTop(graph);
                                        }
                                        break;
                                    //--------------------------------------
                                    // <Title>
                                    //--------------------------------------
                                    case "Title":
                                        // An absent allowPrint is false, which hides the element.
                                        if (Convert.ToBoolean(reader["allowPrint"]))
                                        {
                                            // Missing numeric attributes convert to 0, so leftX
                                            // defaults to the left edge and fontSize to the base
                                            // size.
                                            leftX = Convert.ToInt16(reader["leftX"]);
                                            fontSize = Convert.ToInt16(reader["fontSize"]);
                                            fontBold = Convert.ToBoolean(reader["fontBold"]);                                        
                                            // Moves to the element's child node. A text node
                                            // carries the literal title, and a node without a
                                            // value gives an empty title.
                                            reader.Read();
                                            if (reader.HasValue)
                                            {
                                                valueOfElement = reader.Value;
                                            }
                                            else
                                            {
                                                valueOfElement = "";
                                            }
                                            ShowElement(graph,leftX,fontSize,fontBold,valueOfElement);
                                            _elementPrinted = linePrinted = true;
                                        }
                                        else
                                        {
                                            // _elementPrinted tells the ElementLine end tag
                                            // whether to advance a line. A hidden element
                                            // therefore adds no empty line, but it keeps the
                                            // advance of an element printed before it on the line.
                                            _elementPrinted = linePrinted;
                                        }
                                        break;
                                    //--------------------------------------
                                    // <Value>
                                    //--------------------------------------
                                    case "Value":
                                        if (Convert.ToBoolean(reader["allowPrint"]))
                                        {
                                            leftX = Convert.ToInt16(reader["leftX"]);
                                            fontSize = Convert.ToInt16(reader["fontSize"]);
                                            fontBold = Convert.ToBoolean(reader["fontBold"]);                                        
                                            reader.Read();
                                            if (reader.HasValue)
                                            {
                                                // For Value, the element text is a column name, and
                                                // the item's value in that column is what gets
                                                // printed.
                                                valueOfElement = valueReader(oneMessage,reader.Value);
                                            }
                                            else
                                            {
                                                valueOfElement = "";
                                            }
                                            ShowElement(graph,leftX,fontSize,fontBold,valueOfElement);
                                            _elementPrinted = linePrinted = true;
                                        }
                                        else
                                        {
                                            _elementPrinted = linePrinted;
                                        }
                                        break;    
                                    
                                    //-------------------------------------------------------
                                    //<RelationTabName>
                                    //-------------------------------------------------------
                                    
                                    case "RelationTabName":
                                        if (Convert.ToBoolean(reader["addBlankLine"]))
                                        {
                                            IncrementCurrentTop(graph);
                                        }
                                        // These two Read calls step from the RelationTabName start
                                        // to the node whose leftX, fontSize and fontBold
                                        // attributes are read. The next Read reaches its text, the
                                        // relation tab name.
                                        reader.Read();                                           
                                        reader.Read();
                                        //Here Show Table
                                        leftX = Convert.ToInt16(reader["leftX"]);
                                        fontSize = Convert.ToInt16(reader["fontSize"]);
                                        fontBold = Convert.ToBoolean(reader["fontBold"]);                                        
                                        reader.Read();
                                        if (reader.HasValue)
                                        {
                                            valueOfElement = reader.Value;
                                        }
                                        else
                                        {
                                            valueOfElement = "";
                                        }
                                        // The table is always drawn, whatever allowPrint says, and
                                        // its position comes from the current _currentTop.
                                        ShowTable(graph,leftX,fontSize,fontBold,valueOfElement,oneMessage.ItemID.ToString(),myTable,ds,itemStore,rm);
                                        break;
                                }
                                break;
                            case XmlNodeType.EndElement:
                                // The line moves down only if the last element handled on it was
                                // printed, or an earlier one on the same line was. A line whose
                                // elements are all hidden takes no space.
                                if (reader.Name.ToString() == "ElementLine" && _elementPrinted)
                                {
                                    IncrementCurrentTop(graph);
                                }
                                break;                    
                         }
                    }
                    // Two empty lines separate one item from the next.
                    IncrementCurrentTop(graph);
                    IncrementCurrentTop(graph);
                }
                catch (Exception e)
                {
                    // Any failure, including one in ShowTable or a bad attribute value, is
                    // rethrown with the original as the inner exception.
                    throw new Exception("PrintingLibrary: can't print.", e);
                }
                finally
                {
                    reader.Close();
                }
            }
        }
        protected virtual void ShowElement(BrickGraphics graph,int leftX,int fontSize,bool fontBold,string valueOfElement)
        {
            graph.Font = _oldFont;
            if (fontBold)
            {
                graph.Font = new System.Drawing.Font(graph.Font.FontFamily,graph.Font.Size+fontSize,System.Drawing.FontStyle.Bold);
            }   
            else
            {
                graph.Font = new System.Drawing.Font(graph.Font.FontFamily,graph.Font.Size+fontSize,System.Drawing.FontStyle.Regular); 
            }
            // Line height in the element's own font, which is also the step IncrementCurrentTop
            // uses until the font changes again.
            int tHeitght = graph.Font.Height;
            int pageWidth,pageNeededWidth,rowCount,rowCount1;
            pageWidth = (int)graph.ClientPageSize.Width;
            //Находим размеры выводимого текста
            pageNeededWidth = (int)(graph.MeasureString(valueOfElement)).Width+5;
            rowCount = 0;
            // Line count from the unclamped width: page 1000 and needed 2305 give 3 lines, and
            // needed 400 gives 1 line.
            rowCount1 = pageNeededWidth/pageWidth+1;
            //Если необходимая ширина больше, чем ширина страницы - выводим текст в виде нескольких строк 
            if (pageNeededWidth > pageWidth)
            {
                // Too-wide text is boxed at page width and wraps onto the rowCount1 lines. Short
                // text gets at least 100 units so it is not clipped.
                pageNeededWidth = pageWidth;
            }
            if (pageNeededWidth < 100)
            {
                pageNeededWidth = 100;
            }
            graph.DrawString(valueOfElement,System.Drawing.Color.Black,new System.Drawing.Rectangle(leftX,_currentTop,leftX+pageNeededWidth,tHeitght*rowCount1),BorderSide.None);
            rowCount = 1;
            // Advances rowCount1 - 1 lines; the ElementLine end tag adds the final advance for the
            // element's last line.
            for (;rowCount < rowCount1; rowCount++)
            {
                IncrementCurrentTop(graph);
            }
        }
        protected virtual void ShowTable(BrickGraphics graph,int leftX,int fontSize,bool fontBold,string tabName,string itemID,TableDefinition myTable,DataSet ds,ILocalItemStore itemStore, jalsaRenRelationsManager rm)
        {
    
            // The relation's table definition is loaded by tab name, and its first view drives
            // both the related-item query and the column captions.
            myTable = TableDefinition.LoadTableDefinitionFromXMLFile(tabName);
            ds = rm.GetRelatedItems(itemID,tabName,null,myTable.TableViews[0]);
            // With no data set or no rows, nothing is drawn and the position does not move.
            if  ((ds != null) && ds.Tables[0].Rows.Count > 0)
            {
                int i =0;
                int colConvert = 0;
                ListDictionary enumHashTable = new ListDictionary();
                jalsaRenEnumerations enumLoading = new jalsaRenEnumerations();
                for (i=0; i < myTable.TableViews[0].Columns.Length; i++)
                {
                    //+1 because of the ID column !!
                    ds.Tables[0].Columns[i+1].Caption = myTable.TableViews[0].Columns[i].Caption;
                }
                for (i=0; i < myTable.TableViews[0].Columns.Length; i++)
                {
                    // For a column with an enum type, stored keys are replaced by display text. A
                    // value with no matching key keeps its stored form.
                    if (myTable.TableViews[0].Columns[i].EnumType != null)
                    {
                        DataBindingItem[] enumTextList = enumLoading.LoadEnumeration(myTable.TableViews[0].Columns[i].EnumType);
                        colConvert = 0;
                        enumHashTable.Clear();
                        for (;colConvert < enumTextList.Length; colConvert++)
                        {
                            // One dictionary is reused for each enum column and is cleared
                            // before it is filled.
                            enumHashTable.Add(enumTextList[colConvert].Key,enumTextList[colConvert].Text);
                        }
                        colConvert = 0;
                        for (;colConvert < ds.Tables[0].Rows.Count; colConvert++)
                        {
                            // DataRow.ItemArray returns a copy, so the row is written through its
                            // indexer.
                            if ((ds.Tables[0].Rows[colConvert].ItemArray[i+1]!= null) && (enumHashTable[ds.Tables[0].Rows[colConvert].ItemArray[i+1]] != null))
                            {
                                ds.Tables[0].Rows[colConvert][i+1] = enumHashTable[ds.Tables[0].Rows[colConvert].ItemArray[i+1]];
                            }
                            
                        }                            
                    }
                }
                int rowCount = ds.Tables[0].Rows.Count;
                int colCount = ds.Tables[0].Columns.Count;
                int pageWidth,tHeight,pageNeededWidth;
                pageWidth = (int)graph.ClientPageSize.Width;
                // The heading font is the base font plus fontSize, as in ShowElement.
                graph.Font = _oldFont;
                if (fontBold)
                {
                    graph.Font = new System.Drawing.Font(graph.Font.FontFamily,graph.Font.Size+fontSize,System.Drawing.FontStyle.Bold);
                }
                else
                {
                    graph.Font = new System.Drawing.Font(graph.Font.FontFamily,graph.Font.Size+fontSize,System.Drawing.FontStyle.Regular);                        
                }
                tHeight = graph.Font.Height;
                //Показываем текст, если установлена настройка "Выводить название связанных объектов"
                //Show the text, if setting "printing of related objects names" is switched on
                string stringPrinted = tabName+"("+rowCount.ToString()+")";
                pageNeededWidth = (int)(graph.MeasureString(stringPrinted)).Width+5;
                if (pageNeededWidth < 100)
                {
                    pageNeededWidth = 100;
                }
                // The heading gets at least 100 units of width and is not limited to the page
                // width.
                graph.DrawString(stringPrinted,System.Drawing.Color.Black,new System.Drawing.Rectangle(leftX,_currentTop,leftX+pageNeededWidth,tHeight),BorderSide.None);                    
                // These advances use the heading font's height, leaving one blank line under the
                // heading.
                IncrementCurrentTop(graph);
                IncrementCurrentTop(graph);
                // The header cells and data rows are drawn in the bold base font, so each row step
                // uses its height.
                graph.Font = new System.Drawing.Font(_oldFont.FontFamily,_oldFont.Size,System.Drawing.FontStyle.Bold);
                GridControl gridControl1 = new DevExpress.XtraGrid.GridControl();
                gridControl1.DataSource = ds;
                //Число столбцов на выводе(без ID)
                //Count of columns (without ID)
                colConvert = 0;
                // Guid columns are counted so that they can be left out, and the remaining columns
                // share the page width equally. Example: width 1000 with 5 columns, one of them a
                // Guid, gives cells 250 wide.
                for(i=0;i<colCount;i++)
                {
                    if (ds.Tables[0].Columns[i].DataType.ToString() == "System.Guid")
                        colConvert++;
                }
                int pageSell = pageWidth/(colCount-colConvert);
                // i1 counts only the printed columns, so the skipped Guid columns leave no gaps in
                // the x positions.
                int i1=0;
                graph.BackColor = System.Drawing.Color.Orange;
                for (i=0;i < colCount;i++)
                {
                    if (ds.Tables[0].Columns[i].DataType.ToString() != "System.Guid")
                    {
                        stringPrinted = ds.Tables[0].Columns[i].Caption;
                        ColumnView columns = gridControl1.MainView as ColumnView;
                        // When the grid's main view is a ColumnView, its caption for column i
                        // replaces the data set caption.
                        if (columns != null)
                            stringPrinted = columns.Columns[i].Caption;
                        System.Drawing.Rectangle rect = new System.Drawing.Rectangle(pageSell*i1,_currentTop,pageSell,tHeight);
                        graph.DrawString(stringPrinted,System.Drawing.Color.Black,rect,BorderSide.All);
                        i1++;
                    }
                }
                IncrementCurrentTop(graph);
                // White is restored before the rows, so the colour saved for each row is white.
                graph.BackColor = System.Drawing.Color.White;
                for (int i2=0;i2<rowCount;i2++)
                {
                    System.Data.DataRow row = ds.Tables[0].Rows[i2];
                    System.Drawing.Color backColor = graph.BackColor;
                    // Odd rows (the 2nd, 4th, ...) get a light gray background, and the saved
                    // colour is restored after each row.
                    if (i2%2 == 1)
                    {
                        graph.BackColor = System.Drawing.Color.LightGray;
                    }
                    i1 = 0;
                    for(i=0;i<colCount;i++)
                    {
                        // This checks the column type, the same test the header row uses, so a
                        // DBNull in a Guid column is skipped as well.
                        if (ds.Tables[0].Columns[i].DataType.ToString() != "System.Guid")
                        {
                            // DBNull.ToString() gives an empty string, so missing values print as
                            // empty cells.
                            stringPrinted = row.ItemArray[i].ToString();;
                            graph.DrawString(stringPrinted,System.Drawing.Color.Black,new System.Drawing.Rectangle(pageSell*i1,_currentTop,pageSell,tHeight),BorderSide.All);
                            i1++;
                        }
                    }
                    graph.BackColor = backColor;
                    IncrementCurrentTop(graph);
                }
                
            }
        }
        
        /// <summary>
        /// The step is the height of the current graph.Font, so the same call moves by different
        /// amounts after ShowElement, a table heading or a table row.
        /// </summary>
        private void IncrementCurrentTop(BrickGraphics graph)
        {
            _currentTop += graph.Font.Height;
        }
    }

}
