// Stand-in for DOTween (the tween library): files import the namespace and use nothing from it.
namespace DG.Tweening
{
    internal static class DOTweenNamespace { }
}
