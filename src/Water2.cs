/*
 * Crossfades two stacked Images through random sprites forever, using DOTween. Only I1 is tweened,
 * and I2's alpha is set from I1's alpha in each tween update. Start performs the first fade-out of
 * I1. After that, the coroutine switches every half second between fading I1 in and fading it out,
 * each time loading a new sprite into the Image that is hidden at that moment.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Water2 : MonoBehaviour
{
    // Use this for initialization
    public Image I1, I2;
    public Sprite[] sprites;

    private Color i1Color, i2Color;

    private int index1;
    private int index2;

    void Start()
    {
        i1Color = Color.white;
        i2Color = Color.white;

        // This needs at least two sprites, and the coroutine needs three, or the loops that look
        // for a different index never end.
        index1 = Random.Range(0, sprites.Length);
        index2 = Random.Range(0, sprites.Length);
        while (index1 == index2)
        {
            index2 = Random.Range(0, sprites.Length);
        }
        I1.color = i1Color;
        i2Color.a = 0;
        I2.color = i2Color;

        I1.sprite = sprites[index1];
        I2.sprite = sprites[index2];
        I1.DOFade(0, 0.5f).OnUpdate(() =>
        {
            i2Color.a = 1 - I1.color.a;
            I2.color = i2Color;
        }).OnComplete(()=> {


                 StartCoroutine(PlayWaterAni());
         
        });

    }

    IEnumerator PlayWaterAni()
    {
        int i = 0;
        while (true)
        {
            if (i % 2 == 0)
            {
                int j = Random.Range(0, sprites.Length);
                while (j == index2 || j == index1)
                {
                    j = Random.Range(0, sprites.Length);
                }
                index1 = j;
                I1.sprite = sprites[index1];
                I1.DOFade(1, 0.5f).OnUpdate(() =>
                {
                    i2Color.a = 1 - I1.color.a;
                    I2.color = i2Color;
                });
            }
            else
            {
                int j = Random.Range(0, sprites.Length);
                while (j == index2 || j == index1)
                {
                    j = Random.Range(0, sprites.Length);
                }
                index2 = j;
                I2.sprite = sprites[index2];
                I1.DOFade(0, 0.5f).OnUpdate(() =>
                {
                    // Here I2 fades in with a 0.2 head start: I1 at 1 gives I2 0.2, and I1 at 0.5
                    // gives I2 0.7.
                    i2Color.a = 1.2f - I1.color.a;
                    I2.color = i2Color;
                });
            }
            yield return new WaitForSeconds(0.5f);
            i++;
        }
    }


    // Update is called once per frame
    void Update()
    {
    }
}
