namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры ответа на запрос списка узлов учета с дополнительной информацией о количестве щитовых файлов.
    /// </summary>
    public class GetNodeListWithInfoResponseParameters
    {
        /// <summary>
        /// Параметры ответа на запрос списка щитовых.
        /// </summary>
        public GetNodeListResponseParameters NodeListResponse { get; set; }

        /// <summary>
        /// Параметры ответа на запрос списка измерительных точек.
        /// </summary>
        public GetMeasurePointListResponseParameters MeasurePointListResponse { get; set; }
        
        /// <summary>
        /// Информация о количестве файлов узлов учета.
        /// </summary>
        public NodeFileCountRecord[] NodeFileCounts { get; set; }
    }
}
