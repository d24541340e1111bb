/*
 * Represents one battle character on screen: it holds the member, character, type and slot ids,
 * plays attack and hit animations through an AnimatorPlayer it adds on demand, and fades its
 * sprite meshes with DOTween. DeadAction plays a lose voice for player-type actors, then fades to
 * transparent and deactivates the object. Initialize reactivates the object and clears isDead, so
 * an object can be reused after death. Fades and ZeroAlpha use the child named mesh and fall back
 * to wait/mesh.
 */
using System.Collections;
using Anima2D;
using CaltaDex.UI;
using DG.Tweening;
using UnityEngine;

namespace GuildMaster
{
	public class Actor : MonoBehaviour, IActor
	{
		public int charatype = 0;
		public int charaid = 0;
		public int memberid = 0;
		public int setid = 0;
		public int spd = 0;
		public bool isDead = false;		

		//初期化
		public void Initialize( int _memberid, int _charaid, int _charatype, int _setid )
		{
			gameObject.SetActive(true);
			memberid = _memberid;
			charaid = _charaid;
			charatype = _charatype;
			setid = _setid;
			isDead = false;			

			// The component is added lazily here and again in Attack and Hit, so the animation
			// calls still work if Initialize was skipped.
			if( GetComponent<AnimatorPlayer>() == null )
			{
				gameObject.AddComponent<AnimatorPlayer>();
			}

		}

		//攻撃
		public void Attack( string voiceName )
		{
			if( GetComponent<AnimatorPlayer>() == null )
			{
				gameObject.AddComponent<AnimatorPlayer>();
			}

			// アニメーションATTACK
			GetComponent<AnimatorPlayer>().Play( "attack" );

			// A non-empty voice name is loaded into SE slot 0 and played from it; otherwise only
			// the animation runs.
			if( voiceName != string.Empty )
			{
				AudioManager.Instance.SeSetUp_ForGame( voiceName, 0 );
				AudioManager.Instance.PlaySE( 0 );
			}
		}

		IEnumerator Action_Attack()
		{
			if( GetComponent<AnimatorPlayer>() == null )
			{
				GetComponent<AnimatorPlayer>().Play( "attack" );
			}

			yield return new WaitForSeconds( 0.3f );
			yield return null;
		}

		//受けるダメージの音、処理
		public void Hit()
		{
			if( GetComponent<AnimatorPlayer>() == null )
			{
				gameObject.AddComponent<AnimatorPlayer>();
			}

			// アニメーションHIT
			GetComponent<AnimatorPlayer>().Play( "hit" );

		}

		IEnumerator Action_Hit()
		{
			GetComponent<AnimatorPlayer>().Play( "hit" );
			yield return null;
		}

		public void DeadAction()
		{
			//音があればSE鳴らし、透明にして非表示にする。
			isDead = true;

			string voiceName = string.Empty;
			if( charatype == (int)BattleCharaType.Player )
			{
				// 撃破音
				voiceName = BattleSettingManager.Instance.t_losevoice.Find( ( BattleSetting.T_LoseVoice p ) => p.memberCharaId == charaid ).loseVoice;
				if( voiceName != string.Empty )
				{
					AudioManager.Instance.SeSetUp_ForGame( voiceName, 0 );
					AudioManager.Instance.PlaySE( 0 );
				}
			}
			// Fades to alpha 0 over 0.7 s; with isdead true the coroutine waits 0.5 s first and
			// deactivates the object afterwards.
			StartCoroutine( Dead_Coroutine( 0.0f, 0.7f, true ) );
		}


		// Fade In
		public void FadeIn()
		{
			// FadeIn and FadeOut share the coroutine with isdead false, so they tween over 0.5 s
			// with no delay and leave the object active.
			StartCoroutine( Dead_Coroutine( 1.0f, 0.5f, false ) );
		}

		// Fade Out
		public void FadeOut()
		{
			StartCoroutine( Dead_Coroutine( 0.0f, 0.5f, false ) );
		}

		// アクターのAlphaをゼロに
		public void ZeroAlpha()
		{
			Transform check = gameObject.transform.Find( "mesh" );
			Transform check2 = null;

			if( check == null )
			{
				check2 = gameObject.transform.Find( "wait/mesh" );

				SpriteMeshInstance [] meshes = check2.GetComponentsInChildren<SpriteMeshInstance>();
				foreach( var mesh in meshes )
				{
					mesh.color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
				}
			}
			else
			{
				SpriteMeshInstance [] meshes = check.GetComponentsInChildren<SpriteMeshInstance>();
				foreach( var mesh in meshes )
				{
					mesh.color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
				}

			}

		}

		IEnumerator Dead_Coroutine( float endAlpha, float time, bool isdead )
		{
			// Only the death path waits here before the fade starts.
			if( isdead ) yield return new WaitForSeconds( 0.5f );

			Transform check = gameObject.transform.Find( "mesh" );
			Transform check2 = null;

			if( check == null )
			{

				check2 = gameObject.transform.Find( "wait/mesh" );

				SpriteMeshInstance [] meshes = check2.GetComponentsInChildren<SpriteMeshInstance>();
				foreach( var mesh in meshes )
				{
					DOTween.ToAlpha(
						() => mesh.color,
						color => mesh.color = color,
						endAlpha,
						time 
					);
				}
				// The fixed 1 s wait outlasts the 0.7 s and 0.5 s tweens, so a dying actor is
				// fully transparent before SetActive(false); the whole death takes about 1.5 s.
				yield return new WaitForSeconds( 1.0f );
			}
			else
			{
				SpriteMeshInstance [] meshes = check.GetComponentsInChildren<SpriteMeshInstance>();
				foreach( var mesh in meshes )
				{
					DOTween.ToAlpha(
						() => mesh.color,
						color => mesh.color = color,
						endAlpha,
						time 
					);
				}
				yield return new WaitForSeconds( 1.0f );
			}

			// 撃破される場合は非表示
			if( isdead ) gameObject.SetActive( false );

			yield return null;
		}

				
		public void Proc()
		{
		}
	}
}
