/*
 * Plays the coin-reward effect: a burst of coin sprites spawned on the current coin factory flies
 * to the gold counter while the counter counts up to GameManager.Gold. ShowAnim prepares the "+N"
 * label and starts PlayCoinGetAni. The factory's image fades out during the burst and fades back
 * in when a counter tween completes. SetCoinFac switches to another factory and first restores the
 * old one's image, since the burst may have left it faded.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class RewardEffect : MonoBehaviour
{
    public CanvasGroup GoldCG;
    public CanvasGroup GoldTipCG;
    public Text Text_Gold;
    public Text Text_GoldTip;
    public float TipHeight = -1;

    public GameObject coinFactory;
    public Text coinFactoryText;
    public GameObject coinPrefab;

    private IEnumerator lastc;
    void OnEnable()
    {
        // Starts hidden with the counter showing the current total, so ShowAnim fades in from a
        // known state.
        GoldCG.alpha = 0f;
        GoldTipCG.alpha = 0f;
        Text_Gold.text = GameManager.Gold.ToString();
        GoldTipCG.gameObject.SetActive(false);
    }

    public void SetCoinFac(GameObject _coinFactory)
    {
        if(coinFactory != null)
        {
          Image factoryImage= coinFactory.GetComponent<Image>();
            if(factoryImage!=null)
            {

                factoryImage.GetComponent<Image>().DOKill();
                factoryImage.GetComponent<Image>().color=new Color(1f,1f,1f,1f);
            }
        }
        coinFactory = _coinFactory;
    }

    public void SetOri()
    {

    }
    public  void ShowAnim(int _gold)
    {
        lastc= IE_Anim(_gold);
        if (coinFactoryText != null)
        {
            coinFactoryText.text = "+"+_gold;
            coinFactoryText.color = new Color(1f,1f,1f,0f);
        }

        GoldCG.DOFade(1f, 0.2f);
       
        StartCoroutine(PlayCoinGetAni());

    }

    IEnumerator IE_Anim(int _gold)
    {
        yield return new WaitForSeconds(0.5f);
       
        lastc = null;
        GoldTipCG.transform.DOMove(GoldCG.transform.position, 1f).OnComplete(() => {
        });
    }

    public IEnumerator PlayCoinGetAni(int level = 10)
    {
        // At most 30 coins are spawned.
        if (level > 30)
        {
            level = 30;
        }
        // StartCoroutine runs this body up to its first yield at once, so when ShowAnim is called
        // before the gold is added this holds the old total: 100 before a 50-coin reward, later
        // counted up to 150.
        int tempScore = GameManager.Gold;
        Debug.Log("tempScore:"+tempScore);
        Image _Image = coinFactory.GetComponent<Image>();
        if (_Image!=null)
        {
        _Image.DOFade(0,0.2f);
        }
        if (coinFactoryText != null)
        {
            coinFactoryText.DOFade(1, 0.2f);
        }
        yield return new WaitForSeconds(0.1f);
        int coinCount = 0;
        for (int i = 0; i < level; ++i)
        {

            GameObject obj = Instantiate<GameObject>(coinPrefab);
            obj.gameObject.SetActive(true);
            obj.transform.AttachTo(coinFactory.transform, true);
            // Each coin first scatters to a random local point around the factory, with x from
            // -0.5 to 0.5 and y from -1 to 1.
            Vector3 pos = new Vector3(Random.Range(-0.5f,0.5f), Random.Range(-1f,1f));
            MyCurve curve= obj.GetComponent<MyCurve>();
            obj.GetComponent<RectTransform>().DOLocalMove(pos, Random.Range(0.2f, 0.4f)).SetEase(curve.curve1).OnComplete(()=> {
                float flyTime = Random.Range(0.4f, 0.8f);
                // Every coin starts its own counter tween on the shared tempScore after a 0.4 s
                // delay, and each one that completes sets the final total and fades the panel out
                // and the factory back in.
                DOTween.To(() => tempScore, x => tempScore = x, GameManager.Gold, 0.4f).SetEase(Ease.InCubic).OnUpdate(()=> {
                    Text_Gold.text = tempScore.ToString();
                }).OnComplete(()=> {
                    Text_Gold.text = GameManager.Gold.ToString();

                    GoldCG.DOKill();
                    GoldCG.DOFade(0f, 0.2f);
                    if(_Image!=null)
                    {
                        _Image.DOFade(1, 0.2f);
                    }
                    if (coinFactoryText != null)
                    {
                        coinFactoryText.DOFade(0, 0.2f);
                    }
                }).SetDelay(0.4f);
                obj.transform.DOScale(0.5f, flyTime).SetEase(curve.curve2);
                obj.transform.DOMove(GoldCG.transform.position, flyTime).SetEase(curve.curve2).OnComplete(() =>
                {
                    coinCount += 1;
                    Destroy(obj);
                }); } );
            
        }

    }
}
