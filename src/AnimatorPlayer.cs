/*
 * Drives one-shot Animator bool parameters through coroutines: Play sets a bool, waits on the
 * layer 0 state's normalized time, then clears the bool again, and the two-argument Play first
 * waits for the current state to reach a given normalized time. The Animator is fetched once in
 * Awake, so Play and IsPlaying rely on Awake having run.
 */
using System.Collections;
using UnityEngine;

public class AnimatorPlayer : MonoBehaviour
{
	private Animator animator;

	private void Awake()
	{
		animator = GetComponent<Animator>();
	}

	public Animator GetAnimator()
	{
		return animator;
	}

	public void Play( string paramName )
	{
		StartCoroutine( AnimCoroutine( paramName ) );
	}

	// normalizeTimeまで待ってから指定したアニメーションを流し終わったら終了
	public void Play( string paramName, float normalizeTime )
	{
		StartCoroutine( AnimCoroutine( paramName, normalizeTime ) );
	}

	// アニメーション中かどうか
	public bool IsPlaying()
	{
		// True while layer 0 is at most one full pass through its state, e.g. 0.4 partway through;
		// a looping state counts past 1, so it reads false after its first loop.
		if( animator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime <= 1.0f )
		{
			return true;
		}
		return false;
	}

	// 指定したアニメーション中かどうか
	public bool IsPlaying( string animName )
	{
		return animator.GetCurrentAnimatorStateInfo( 0 ).IsName( animName );
	}

	// アニメーション用コルーチン
	IEnumerator AnimCoroutine( string paramname )
	{
		animator.SetBool( paramname, true );
		// Resumes only once layer 0 reports a normalized time below 1; the bool is then cleared so
		// the parameter does not stay set.
		yield return new WaitWhile( () => animator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime >= 1.0f );

		animator.SetBool( paramname, false );
		yield return null;
	}

	// 指定の時間まで待ってから指定したアニメーションを流し終わったら終了
	IEnumerator AnimCoroutine( string paramname, float normalizeTime )
	{
		// 指定の時間まで待つ
		yield return new WaitWhile( () => animator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime < normalizeTime );

		animator.SetBool( paramname, true );
		yield return new WaitWhile( () => animator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime >= 1.0f );

		animator.SetBool( paramname, false );
		yield return null;
	}
}
