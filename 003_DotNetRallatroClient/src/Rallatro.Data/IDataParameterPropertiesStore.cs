namespace Rallatro.Data {

	/// <summary>
	///  Хранитель свойств параметра данных
	/// </summary>
	public interface IDataParameterPropertiesStore : System.Collections.Generic.IEnumerable<DataParameterProperties> {

		/// <summary>
		/// Получить параметр
		/// </summary>
		/// <param name="paramId">Id параметра</param>
		DataParameterProperties GetParam(int paramId);

		/// <summary>
		/// Задать параметр
		/// </summary>
		/// <param name="props">Свойства параметра</param>
		void SetParam(DataParameterProperties props);

		/// <summary>
		/// Удалить параметр
		/// </summary>
		/// <param name="paramId">Id параметра</param>
		bool RemoveParam(int paramId);

	}

}
