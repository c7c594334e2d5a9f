// Replacement for DOTween's DG.Tweening.Ease: the ease names the scripts and maps use.
namespace DG.Tweening
{
	public enum Ease { Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InOutBack }
}
