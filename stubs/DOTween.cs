// Stand-in for DOTween, which no registry serves: GameControl names the namespace and calls nothing of it.
namespace DG.Tweening
{
}
