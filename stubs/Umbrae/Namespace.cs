// Stand-in for the namespace Umbrae.DateTimeSlicker (Umbrae): MitaVios.cs imports it and uses nothing from it;
// a namespace exists for a referencing assembly only through a public type in it.

namespace Umbrae.DateTimeSlicker
{
	public static class NamespaceDoc
	{
	}
}
