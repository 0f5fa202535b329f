// Stand-in for the namespace proto (generated protocol classes) that SceneMsg imports and never uses.
namespace proto
{
	internal static class ProtoMarker
	{
	}
}
