using System.Data;
using jalsaRen.Core.GUI.Common.DataGrid.Views;

namespace VelreTra.Entities
{
    /// <summary>
    /// Container за резултата от вторият етап - [7]Източници->[8]Основни полета.
    /// Съдържа запълнен GridView и Sample данни от Query-то избрано за High-quality лист.
    /// </summary>
    internal class SourceColumnsAndSampleResult
    {
        /// <summary>
        /// GridView готов за показване, съдържащ само Sample данни.
        /// </summary>
        public GridView GridView { get; set; }

        /// <summary>
        /// Sample DataTable съдържащ необходимите колони за изчисленията.
        /// </summary>
        public DataTable SampleDataTable { get; set; }
    }
}
