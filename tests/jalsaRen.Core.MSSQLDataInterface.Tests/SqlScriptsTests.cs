/*
 * Loads each SQL resource script through SqlResourceLoader with the placeholder values its caller
 * supplies. The result is parsed with the ScriptDom T-SQL parser, and the test fails on any parse
 * error or on a command that holds more than one batch. Each theory row gives the script name, a
 * replacement string of KEY=value entries joined by '|', and whether the caller splits the script
 * at GO lines. The constants hold the longer replacement sets so several rows can share them:
 * column lists for the generated get and insert-update procedures, and the keys for the
 * cache-column procedures and triggers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Xunit;

namespace jalsaRen.Core.MSSQLDataInterface.Tests
{
    public class SqlScriptsTests
    {
        /// <summary>
        /// The column list that GetItem's $SELECT_COLUMNS_NAMES$ receives, with newlines and tabs
        /// inside. It holds commas and parentheses but no '|' and no '=', so the split below keeps
        /// it as one value.
        /// </summary>
        private const string Columns = "[ItemID]\n\t\t\t,ISNULL([ItemState], 4) AS [ItemState]\n\t\t\t,ISNULL([ItemVersion], 1) AS [ItemVersion]\n\t\t\t,[Subject]\n\t\t\t,[Priority]";
        private const string InsertUpdate = "|$PARAMETERS$=@ItemID UNIQUEIDENTIFIER\n\t,@ItemState TINYINT\n\t,@ItemVersion INT\n\t,@Subject NVARCHAR(255)\n\t,@Priority INT"
            + "|$UPDATE_COLUMNS$=[ItemVersion] = IsNull(@ItemVersion, 1)\n\t\t\t\t\t,[ItemState] = IsNull(@ItemState, 4)\n\t\t\t\t\t,[Subject] = @Subject\n\t\t\t\t\t,[Priority] = @Priority"
            + "|$INSERT_COLUMNS$=@ItemID\n\t\t\t\t,@ItemState\n\t\t\t\t,@ItemVersion\n\t\t\t\t,@Subject\n\t\t\t\t,@Priority"
            + "|$INSERT_COLUMNS_NAMES$=[ItemID]\n\t\t\t\t,[ItemState]\n\t\t\t\t,[ItemVersion]\n\t\t\t\t,[Subject]\n\t\t\t\t,[Priority]"
            + "|$SETDEFAULTVALUES$=SET @Priority = ISNULL(@Priority, ((1)));";
        /// <summary>
        /// Keys for the single-related-item cache column procedure: the join condition, the FileAs
        /// expression, the delimiter, the table and related table, the relation type and its id,
        /// and the column size.
        /// </summary>
        private const string CacheColumn = "$RELATEDTABLEJOINCONDITION$=Relations.ItemGUID1 = RelatedTable.ItemID|$FILEASEXPRESSION$=RelatedTable.FileAs|$DELIMITER$=,"
            + "|$TABLENAME$=Tasks|$RELATEDTABLE$=Companies|$RELATIONTYPE$=TASKPARENT|$RELATIONTYPEID$=38|$CACHEDCOLUMNSIZE$=256|$COLUMNSUFFIX$=";
        /// <summary>
        /// The same key set for the multiple-items variant, which joins on ItemGUID2 instead of
        /// ItemGUID1 and uses a larger column size.
        /// </summary>
        private const string MultipleCacheColumn = "$RELATEDTABLEJOINCONDITION$=Relations.ItemGUID2 = RelatedTable.ItemID|$FILEASEXPRESSION$=RelatedTable.FileAs|$DELIMITER$=,"
            + "|$TABLENAME$=Bonuses|$RELATEDTABLE$=Users|$RELATIONTYPE$=BONUSPERSON|$RELATIONTYPEID$=7|$CACHEDCOLUMNSIZE$=1280|$COLUMNSUFFIX$=";
        /// <summary>
        /// Keys for an additional field's cache column, with MAX instead of a number as the column
        /// size.
        /// </summary>
        private const string AdditionalFieldCacheColumn = "$FILEASEXPRESSION$=EnumValues.en|$TABLENAME$=Tasks|$FIELDNAME$=_af_12|$CACHEDCOLUMNSIZE$=MAX";
        /// <summary>
        /// Keys for the related cache columns trigger. The value of
        /// $INSERT_UPDATE_PROCEDURE_EXECUTIONS$ is a whole EXEC statement with quotes, commas and
        /// an '=' free argument list, and it holds no '|', so it stays a single replacement.
        /// </summary>
        private const string Trigger = "$TABLENAME$=Companies|$VALUECOLUMNSIZE$=256|$VALUECOLUMNNAME$=FileAs|$CREATION_DATE$=12/14/2026"
            + "|$INSERT_UPDATE_PROCEDURE_EXECUTIONS$=EXEC [dbo].[jalsaRenSPLocal_QueueUpdateCacheColumnJob] 'jalsaRenSPLocal_UpdateCacheColumn_Tasks_Companies_TASKPARENT', NULL, @ItemGUID, @Value";

        /// <summary>
        /// Each script that MSSQLItemStore (and CachedColumnTableRelation) loads, with the replacements its caller makes
        /// ("$KEY$=value|..."), is valid T-SQL for the oldest server the store accepts (2008 R2; 2012 where the caller
        /// keeps the --SINCE_SQL2012 lines), and each command the caller sends is one batch: ExecuteBatchCommand
        /// (batch) sends the parts between "\r\nGO" one by one, the other callers send the whole text.
        /// </summary>
        [Theory]
        [InlineData("SnapshotIsolation", "", false)]
        [InlineData("DefragmentIndexes", "", false)]
        [InlineData("EnableIndexes", "$FOLDER_NAME$=Tasks", false)]
        [InlineData("DisableNonClusteredIndexes", "$FOLDER_NAME$=Tasks|$ONLY_UNIQUE$=0", false)]
        [InlineData("CreateTable", "$TABLENAME$=Tasks", false)]
        [InlineData("DropGroupListFunction", "$TABLENAME$=Tasks", false)]
        [InlineData("ConvertNTextToNVarCharMax", "", false)]
        [InlineData("FixInvalidData", "", false)]
        [InlineData("CreateConstraints", "", false)]
        [InlineData("CreateClusteredIndex", "", false)]
        [InlineData("EnableFulltext", "", false)]
        [InlineData("IsRelationPresent", "", false)]
        [InlineData("UpdateItemChanges", "", false)]
        [InlineData("UndeleteItem", "", false)]
        [InlineData("ForeignKeysGenerator", "", false)]
        [InlineData("PickFirstChange", "", false)]
        [InlineData("GetItemChangesCount", "", false)]
        [InlineData("SetDocumentOfflineState", "", false)]
        [InlineData("SetEmailOfflineState", "", false)]
        [InlineData("GetItemsChecksum", "", false)]
        [InlineData("GetLatestDocumentRevision", "", false)]
        [InlineData("IsFulltextEnabled", "", false)]
        [InlineData("CleanCache", "", false)]
        [InlineData("GetGroupList", "", false)]
        [InlineData("TrustClr", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", true)]
        [InlineData("EnableClr", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", true)]
        [InlineData("DropIndexesOnColumn", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", false)]
        [InlineData("IsTableCreated", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", false)]
        [InlineData("GetTableSchema", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", false)]
        [InlineData("SetDatabaseDefaults", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", false)]
        [InlineData("SetServerMemoryUsage", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", false)]
        [InlineData("BackupDatabase", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", false)]
        [InlineData("DropFullTextOnTableIfFullTextExistOnColumn", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", false)]
        [InlineData("FixDataBeforeDatabaseStructureUpgrade", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", false)]
        [InlineData("RestoreDatabase", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", false)]
        [InlineData("MigrateRelationTypeToRelationTypeID", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", false)]
        [InlineData("CreateIndexes", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", false)]
        [InlineData("CreateRelationTypeComputedColumn", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", false)]
        [InlineData("GetNumberOfColumnsOnIndex", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", true)]
        [InlineData("GetMD5", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", true)]
        [InlineData("GetShortDate", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", true)]
        [InlineData("GetUTC", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", true)]
        [InlineData("ConvertDateTimeToUniversalSortableFormat", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", true)]
        [InlineData("GetObjectTypeID", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", true)]
        [InlineData("GetNumberOfIndexesOnColumn", "$INSTALL_PATH$=C:\\Program Files\\jalsaRen", true)]
        [InlineData("CreateSystemTables", "$VERSION$=8.2.0.0", false)]
        [InlineData("InsertUpdateObjectTypes", "$VERSION$=8.2.0.0", false)]
        [InlineData("QueueUpdateCacheColumnJob", "$VERSION$=8.2.0.0", false)]
        [InlineData("RemoveQueuedJobs", "$VERSION$=8.2.0.0", false)]
        [InlineData("CreateForeignKey", "$FOLDER_NAME$=Tasks|$COLUMN_NAME$=TaskState|$REFERENCED_FOLDER_NAME$=EnumValues|$REFERENCED_COLUMN_NAME$=ItemID", false)]
        [InlineData("DropForeignKeys", "$TABLE_NAME$=Tasks|$COLUMN_NAME$=TaskState", false)]
        [InlineData("DropDefaultConstraint", "$TABLE_NAME$=Tasks|$COLUMN_NAME$=Priority", false)]
        [InlineData("AddColumnDefaultConstraint", "$TABLE_NAME$=Tasks|$COLUMN_NAME$=Priority|$DEFAULT_VALUE$=((1))", false)]
        [InlineData("DropGetItem", "$TABLENAME$=Tasks", false)]
        [InlineData("GetItem", "$TABLENAME$=Tasks|$CREATION_DATE$=12/14/2026|$SELECT_COLUMNS_NAMES$=" + Columns, false)]
        [InlineData("DropInsertUpdateProcedure", "$TABLENAME$=Tasks", false)]
        [InlineData("InsertUpdateProcedure", "$TABLENAME$=Tasks|$CREATION_DATE$=12/14/2026" + InsertUpdate, false)]
        [InlineData("UpdateCacheColumnSingleItemRelated", CacheColumn + "|--PRE_SQL2012=", false)]
        [InlineData("UpdateCacheColumnSingleItemRelated", CacheColumn + "|--SINCE_SQL2012=", false)]
        [InlineData("UpdateCacheColumnMultipleItemsRelated", MultipleCacheColumn + "|--PRE_SQL2012=", false)]
        [InlineData("UpdateCacheColumnMultipleItemsRelated", MultipleCacheColumn + "|--SINCE_SQL2012=", false)]
        [InlineData("UpdateAdditionalFieldCacheColumn", AdditionalFieldCacheColumn + "|--PRE_SQL2012=", false)]
        [InlineData("UpdateAdditionalFieldCacheColumn", AdditionalFieldCacheColumn + "|--SINCE_SQL2012=", false)]
        [InlineData("CreateUpdateEnumValuesRelatedCacheColumnsTrigger", "$VALUECOLUMNNAME$=en|$CREATION_DATE$=12/14/2026", false)]
        [InlineData("CreateUpdateRelatedCacheColumnsTrigger", Trigger, false)]
        [InlineData("DisableOrEnableUpdateCachedColumnsTriggers", "$OPERATION_KEYWORD$=DISABLE", false)]
        [InlineData("CreateDatabase", "$DATABASENAME$=jalsaRen_user", false)]
        [InlineData("AttachDatabase", "$DATABASENAME$=jalsaRen_user|$DATA_FILE_PATH$=C:\\Data\\jalsaRen_user.mdf|$LOG_FILE_PATH$=C:\\Data\\jalsaRen_user_log.ldf", false)]
        [InlineData("Translate", "$LANGCODE$=en", true)]
        [InlineData("TranslateEnum", "$LANGCODE$=en", true)]
        [InlineData("PreventLocalDbAutoShutdown", "", true)]
        public void ScriptParsesAsItsCallerRunsIt(string name, string replacements, bool batch)
        {
            // A new loader for each row, so replacements from one row never carry over into
            // another.
            var loader = new SqlResourceLoader();
            // An empty replacement string yields no entries at all, and RemoveEmptyEntries also
            // drops the empty piece left in front of a leading '|'.
            foreach (var replacement in replacements.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Only the first '=' splits key from value, because values such as "[Subject] =
                // @Subject" hold '=' themselves. An entry without '=' gives -1 here, and Substring
                // then throws.
                var separator = replacement.IndexOf('=');
                loader.AddReplacement(replacement.Substring(0, separator), replacement.Substring(separator + 1));
            }
            // Replacements are added before Load, and the text that Load returns already has them
            // applied; the name gets its .sql extension here.
            var script = loader.Load(name + ".sql");

            // Batch callers get the text cut at every CR LF followed by GO, with empty parts
            // dropped. For example "A\r\nGO\r\nB" gives "A" and "\r\nB". A GO preceded by a bare
            // LF is not cut, and it shows up as a second batch in the check below.
            var commands = batch ? script.Split(new[] { "\r\nGO" }, StringSplitOptions.RemoveEmptyEntries) : new[] { script };
            foreach (var command in commands)
            {
                // Rows whose replacements mention --SINCE_SQL2012 are parsed with the SQL Server
                // 2012 grammar (TSql110Parser), and every other row uses the 2008 grammar
                // (TSql100Parser). The true argument starts the parser with quoted identifiers on.
                var parser = replacements.Contains("--SINCE_SQL2012") ? new TSql110Parser(true) : (TSqlParser)new TSql100Parser(true);
                IList<ParseError> errors;
                // Parse collects syntax errors in the out list instead of throwing, and the
                // returned TSqlScript holds one batch for each GO-separated part.
                var parsed = (TSqlScript)parser.Parse(new StringReader(command), out errors);

                // Each error becomes "name line N: message", so a failure names the script and the
                // line; an empty list passes.
                Assert.Empty(errors.Select(e => name + " line " + e.Line + ": " + e.Message));
                // The server does not accept GO inside a command text, so every command sent must
                // parse as a single batch; an empty command parses to zero batches and passes.
                Assert.True(parsed.Batches.Count <= 1, name + ": one command holds more than one batch");
            }
        }
    }
}
