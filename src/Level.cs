/*
 * A level-select entry labelled "Level chapter_level". It is styled by comparing its level with
 * the saved progress for its chapter: lower levels show as finished, the equal level as the
 * current button, and higher levels are dimmed with no button. For example, with progress 3,
 * levels 1–2 are finished, level 3 is current and level 4 and above are locked. Play switches to
 * the game scene and then builds that level.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
	private int ChapterID;
	
	private int LvID;
	public Text Title;
	public GameObject FinishObj;
	public Image Img_Btn;
	public Sprite BtnSP;
	
	private void OnDisable()
	{
		// The entry destroys itself when disabled, so the list has to be rebuilt each time it is
		// shown.
		Destroy(gameObject);
	}

	public void Set(int _chapterid,int _lvid)
	{
		this.ChapterID=_chapterid;	
		LvID=_lvid;
		Check();
	}
	private void Check()
	{
		this.Title.text = string.Concat(new object[]{
				"Level ",this.ChapterID,"_",this.LvID});
		if (this.LvID < PlayerPrefs.GetInt("Chapter" + this.ChapterID,0))
		{
			this.FinishObj.SetActive(true);
			this.Img_Btn.overrideSprite = null;
			this.Img_Btn.gameObject.SetActive(true);
		}
		else if (this.LvID == PlayerPrefs.GetInt("Chapter" + this.ChapterID))
		{
			this.FinishObj.SetActive(false);
			this.Img_Btn.overrideSprite = this.BtnSP;
			this.Img_Btn.gameObject.SetActive(true);
		}
		else
		{
			base.GetComponent<CanvasGroup>().alpha = 0.5f;
			this.FinishObj.SetActive(false);
			this.Img_Btn.gameObject.SetActive(false);
		}
	}
	public void Play()
	{
		SceneManager.instance.ChangeTo(SceneManager.SceneName.Game, new Action(() =>
        {
            GameScene.instance.Build(string.Format("{0}_{1}", this.ChapterID, this.LvID));
        }));	
	}
	
}
