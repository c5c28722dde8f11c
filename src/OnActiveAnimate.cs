using UnityEngine;
using DG.Tweening;

/// <summary>
/// Đính kèm vào các Button để tạo hiệu ứng bật khi active object (true). 
/// </summary>
public class OnActiveAnimate : MonoBehaviour
{
	/// <summary>
	/// Captured once in Awake so each punch restarts from the authored scale rather than a
	/// half-tweened one.
	/// </summary>
	private Vector3 onUpScale;
	public Vector3 onDownScale = new Vector3 (-0.3f, -0.3f, -0.3f);
	public float tweenDuration = 0.4f;
	public int vibrato = 8;
	public float elasticity = 0.6f;
	public Ease ease = Ease.InOutBack;


	void Awake ()
	{
		onUpScale = transform.localScale;
	}

	void OnEnable ()
	{
		transform.localScale = onUpScale;
		// Kills any running punch so repeated enables do not stack scale offsets.
		transform.DOKill (false);
		transform.DOPunchScale (onDownScale, tweenDuration, vibrato, elasticity).SetEase (ease).OnComplete (() => {
			transform.localScale = onUpScale;
		});

	}

}
