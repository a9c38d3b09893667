using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Moves a RectTransform between its local origin and an offset of one panel size along
/// slide_direction, and turns an optional Rotator 180 degrees along with it. Init runs at Start and
/// resets to closed. ShowMenu flips the state and plays both tweens as one DOTween sequence,
/// clearing isMoving when the sequence ends.
/// </summary>
public class SlidingPannel : MonoBehaviour
{
	protected bool sliderShown;
	protected bool isMoving;
	protected RectTransform Slider;
	public RectTransform Rotator;
	public ScrollRect scroller;

	[Tooltip( "Set y = 1 to slide up or y = -1 to slide down")]
	public Vector2 slide_direction;

	public float sliderDeuration = 0.5f;
	Sequence seq;

	void Awake()
	{
		Slider = GetComponent<RectTransform>( );
	}

	public virtual void Init()
	{
		isMoving = sliderShown = false;
		if( Rotator != null )
			Rotator.localRotation = Quaternion.identity;

		if( Slider != null )
			Slider.localPosition = Vector3.zero;
	}

	void Start( )
	{
		Init();
	}
	
	public void ShowMenu()
	{

		// A toggle during motion kills the running sequence without completing it, so the new
		// tweens start from wherever the panel is.
		if (seq != null && isMoving)
			seq.Kill (false);

		sliderShown = !sliderShown;
		
		isMoving = true;
		seq = DOTween.Sequence( );

		if( Rotator != null )
			seq.Join(Rotator.DOLocalRotate(sliderShown ? new Vector3(0,0, 180) : Vector3.zero, sliderDeuration));

		// Example: a 400x300 panel with slide_direction (0, 1) opens to (0, 300); OutBack
		// overshoots slightly before settling.
		if( Slider != null )
			seq.Join( Slider.DOLocalMove(sliderShown ? new Vector2(Slider.rect.width * slide_direction.x, Slider.rect.height * slide_direction.y) : Vector2.zero, sliderDeuration). 
			         SetEase(Ease.OutBack))			;
		
		seq.AppendCallback( ( ) => isMoving = false );
		
		
	}
}
