namespace Rallatro.Data {
	/// <summary>
	/// Свойства параметра данных, хранимые в IDataParameterPropertiesStore.
	/// </summary>
	public class DataParameterProperties {
		/// <summary>
		/// Id параметра.
		/// </summary>
		public int ParamId { get; set; }
	}
}
