// Stand-in for DOTween (DG.Tweening), which NuGet does not serve: the menu only names the namespace.
namespace DG.Tweening
{
}
