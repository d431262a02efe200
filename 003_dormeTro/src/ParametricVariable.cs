namespace dormeTro
{
	/// <summary>
	/// Представляет глобальные параметры модели.
	/// </summary>
	public class ParametricVariable : ParametricSubEnt
	{
		internal ParametricVariable()
		{
			
		}
	}
}
