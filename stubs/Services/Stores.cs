// Stand-in for the namespace of the store (in-app billing) plug-in. src/Levelselection.cs only
// imports it and uses nothing from it. It never asks a network. A namespace with no type in it
// does not reach another assembly, so it holds one unused internal marker.
namespace Stores
{
	static class StoresNamespaceMarker
	{
	}
}
