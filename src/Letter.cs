/*
 * A letter tile the player presses and drags across to spell a word. Pressing a tile starts a
 * connection and selects it. Entering other tiles while connecting selects them, and re-entering
 * the second-to-last selected tile deselects the last one. Each selection or deselection updates
 * the shared GameScene letter list, the CurrentWords string and the drawn spline together.
 * Releasing asks GameScene to check the word, and a short static cooldown blocks further entries.
 * While enabled, the tile listens for recovery, reorder and theme events that destroy, shuffle or
 * reskin it.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Letter : MonoBehaviour, ICanvasRaycastFilter, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler
{
    /// <summary>
    /// åå°ç¨æ·ä¿¡å·ç¶æ
    /// </summary>
	public Image Img_Latter;

	public ParticleSystem Ef_Star;
	/// <summary>
	/// Backing value for Bo_Choose; the setter keeps the shared GameScene state in step with it.
	/// </summary>
	private bool bo_choose;
	
	private int ConnectIndex;
	/// <summary>
	/// Static, so it is shared by every tile: it is true for 0.12 s after any release, and
	/// OnPointerEnter ignores entries during that time.
	/// </summary>
	public static bool Bo_UpCD=false;
	public string Content;
	#region æ¯å¦å¯ä»¥è¢«å»ºç«è¿æ¥ï¼æçº¿ä¸ä¸­çå­æ¯ä¸åå»ºç«è¿æ¥ï¼åºè¯¥å¨åæ¹æ³å¤çè¿ä¸å
	/// <summary>
	/// Tiles accept pointer raycasts only while a game is playing and no reorder is running, so
	/// they cannot be selected during a shuffle.
	/// </summary>
	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        return (GameScene.Bo_Playing&&!GameScene.Bo_isReorder);
    }
    #endregion
   
    #region é¼ æ ä¸å°å¹¶éåæ¶åå¾é»è¿å¬å¼
    private bool Bo_Choose
	{
		get
		{
			return this.bo_choose;
		}
		// Selecting adds this tile only if it is not already in the list. Deselecting removes the
		// character at this tile's list index from CurrentWords, which keeps the two aligned when
		// each Content is one character.
		set
		{
			if (value)
			{
				if (!GameScene.List_Btn_Letter.Contains(this))
				{
					// The sound is chosen from the count before the add, so the first letter plays
					// sound 20 and the second plays 21.
					this.PlaySoundByIndex(GameScene.List_Btn_Letter.Count);
					// Earlier tweens are killed first so the pop-in or a previous scale tween
					// cannot override the enlarged selection scale.
					this.transform.DOKill(false);
					this.transform.DOScale(Vector3.one * 1.13f, 0.2f);
					GameScene.List_Btn_Letter.Add(this);
					GameScene.AddCurvySplineSegment(this.transform.position);
					GameScene.CurrentWords += this.Content;
				}
			}
			else if (GameScene.List_Btn_Letter.Contains(this))
			{
				this.transform.DOKill(false);
				this.transform.localScale = Vector3.one;
				// The index must be looked up before the Remove on the next line, because after
				// removal this tile is no longer in the list.
				GameScene.CurrentWords = GameScene.CurrentWords.Remove(GameScene.List_Btn_Letter.FindIndex((Letter m) => m == this), 1);
				GameScene.List_Btn_Letter.Remove(this);
				// After removing from three selected letters the count is 2, so sound 21 plays,
				// which is the sound the new last letter made when it was selected.
				this.PlaySoundByIndex(GameScene.List_Btn_Letter.Count - 1);
				GameScene.RemoveCurvySplineSegment();
			}
			this.bo_choose = value;
		}
	}

	private void PlaySoundByIndex(int index)
	{
		AudioManager.PlaySound(20 + index, false);
	}

	private void OnEnable()
	{
		GameScene.GameRecovery += this.Recovery;
		GameScene.Act_Reorder+=this.Reorder;
		GameManager.CheckTheme+=this.CheckTheme;
		// Pops the tile in from zero scale with an overshoot each time it is enabled.
		this.transform.DOScale(Vector3.one, 0.5f).ChangeStartValue(Vector3.zero,-1).SetEase(Ease.OutBack);
	}

	private void OnDisable()
	{
		// Unsubscribing stops the static events from reaching this tile once it is disabled or
		// destroyed.
		GameScene.GameRecovery -= this.Recovery;
		GameScene.Act_Reorder-=this.Reorder;
		GameManager.CheckTheme-=this.CheckTheme;
	}

	/// <summary>
	/// Theme 0 fades the image out; other themes play the star particles and shrink the tile. In
	/// both cases the tile is destroyed when the tween ends.
	/// </summary>
	private void Recovery()
	{
		if(GameManager.ThemeID!=0)
		{
			Ef_Star.Play();
			this.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack).OnComplete(
				delegate
					{
						UnityEngine.Object.Destroy(gameObject);
					});
		}
		else{
			Img_Latter.DOFade(0,0.4f).OnComplete(delegate {
						UnityEngine.Object.Destroy(gameObject);
					});
		}
		
	}
	public void RecoveryImme()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
	public void Set(string _c)
	{
		Content=_c;
		CheckTheme();
	}

	/// <summary>
	/// The sprite folder depends on saved Chapter2 progress: Letters up to 4, Letters2 above it.
	/// Under theme 0 the level number after '_' decides the tint, so "1_3" gives 3 &gt; 2 and the
	/// tile turns black. A theme 0 level of 2 or less keeps its current colour.
	/// </summary>
	private void CheckTheme()
	{
		if(PlayerPrefs.GetInt("Chapter2",0)<=4)
		{
			Img_Latter.sprite=SpriteManager.Load(string.Format("Theme{0}/Letters/{1}.png",GameManager.ThemeID,Content));  
		}
		else{
			Img_Latter.sprite=SpriteManager.Load(string.Format("Theme{0}/Letters2/{1}.png",GameManager.ThemeID,Content));  
		}
		
		
		if (GameManager.ThemeID == 0)
		{
			string[] array=GameScene.CurrentLevel.Split('_');
			if(int.Parse(array[1])>2)
			{
				this.Img_Latter.color = Color.black;
			}
		}
		else
		{
			this.Img_Latter.color = Color.white;
		}
	}
	#endregion	
	
	#region  åå¸å½¼æ­¤çä½ç½®

	public void Refresh()
	{
		Bo_Choose = false;
	}

	/// <summary>
	/// Stops the animation first so that a new call restarts it from the beginning.
	/// </summary>
	public void Shake()
	{
		Animation component = Img_Latter.GetComponent<Animation>();
		if (component.isPlaying)
		{
			component.Stop();
		}
		component.Play();
		
	}
	#endregion
	/// <summary>
	/// Every tile adds its position to the shared pool before any 0.3 s move finishes. Each tile
	/// then takes a random pooled position and removes it, so every position is used exactly once.
	/// The tile also spins one full turn with an overshoot.
	/// </summary>
	private void Reorder()
	{
		GameScene.List_LetterPos.Add(this.transform.localPosition);
		transform.DOLocalMove(Vector3.zero, 0.3f).OnComplete(delegate ()
		{
			int index = UnityEngine.Random.Range(0, GameScene.List_LetterPos.Count);
			transform.DOLocalMove(GameScene.List_LetterPos[index], 0.15f).SetEase(Ease.OutQuad);
			GameScene.List_LetterPos.RemoveAt(index);
		});

		float cacheAngles_z= transform.localEulerAngles.z;
		float time = 0;
		DOTween.To(()=>time, x=>time = x, 1, 0.8f).SetEase(Ease.OutBack, 2f).OnUpdate(()=>{
			DateSetting.SetLocalEulerAnglesZ(this.transform,cacheAngles_z+time*-360);
		});
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		GameScene.Bo_ConnectWords=true;
		Bo_Choose=true;
		
	}
	
	public void OnPointerUp(PointerEventData eventData)
	{
		// The flag is raised before the word is checked, so entries that happen during the check
		// are ignored.
		Bo_UpCD=true; 
		GameScene.instance.CheckCurrentWordsImg(); 
		StartCoroutine(MyFunction.DelayDo(delegate{
			Bo_UpCD=false; 
			GameScene.Bo_ConnectWords=false; 
		},0.12f));
	}
	public void OnPointerEnter(PointerEventData eventData)
	{
		if(GameScene.Bo_ConnectWords&&!Bo_UpCD)
		{
			if(!Bo_Choose)
			{
				Bo_Choose=true;
			}
			else{
				// Backtracking: with [A,B,C] selected, entering B (index 1 = 3 − 2) deselects C.
				if(GameScene.List_Btn_Letter.FindIndex((Letter w)=>w==this)==GameScene.List_Btn_Letter.Count-2)
				{
					GameScene.List_Btn_Letter[GameScene.List_Btn_Letter.Count-1].Refresh();
				}
			}	
		}
	}
}
