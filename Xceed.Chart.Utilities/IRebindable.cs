using System;

namespace Xceed.Chart.Utilities
{
	/// <summary>
	/// An object that keeps back pointers to its parent, which must be set again after
	/// it is cloned or deserialized.
	/// </summary>
	public interface IRebindable
	{
		void UpdateBackpointers( IRebindableParent parent );
		void ClearBackpointers();
		void CreateNonSerializedObjects();
		IRebindableParent GetParent();
		void SetParent( IRebindableParent parent );
	}

	/// <summary>
	/// The parent of rebindable objects; hands out the objects of a given type it stands for.
	/// </summary>
	public interface IRebindableParent
	{
		bool CanConvertTo( Type type );
		object ConvertTo( Type type );
	}
}
