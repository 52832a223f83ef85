// Stand-in for the Invector asset's namespace that playerInventory imports; nothing of it is called.
// It is compiled into the scripts' assembly, since an empty namespace does not cross assemblies.
namespace Invector.charactherController.vItemManager
{
}
