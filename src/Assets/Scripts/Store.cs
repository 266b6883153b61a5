/*
 * Runs the in-app purchase panel: three gem tiers, each with a quantity label, a price label and a
 * button, plus a close button. Start sizes the shared dark backdrop, fills the static quantity
 * table, writes prices from the static price table and then hides the panel. open and close show
 * and hide the panel with the backdrop, pausing the game and toggling the cog button and the
 * checkpoint. Update plays a short scale pop after open and turns button releases into purchase
 * requests.
 */
using UnityEngine;
using System.Collections.Generic;

public class Store : MonoBehaviour
{
    public SimpleButton tier1Button;
    public SimpleButton tier2Button;
    public SimpleButton tier3Button;

    public SimpleButton closeButton;

    public GameObject greyButton1;
    public GameObject greyButton2;
    public GameObject greyButton3;

    public GameObject button1Inside;
    public GameObject button2Inside;
    public GameObject button3Inside;

    public TextComponent button1Quantity;
    public TextComponent button2Quantity;
    public TextComponent button3Quantity;

    public TextComponent button1Price;
    public TextComponent button2Price;
    public TextComponent button3Price;

    /// <summary>
    /// Frames since open; 0 means no pop is running and open is allowed.
    /// </summary>
    private int openTimer = 0;
    
    private void Start()
    {

        transform.localPosition = new Vector3(0f, 16f, 0f);

        // The backdrop is scaled to the current screen size divided by 50 on each axis, with the
        // width also multiplied by the screen ratio.
        Vector3 backgroundScale = GameController.instance.ui.darkBackground.transform.localScale;
        backgroundScale.y = GameController.currentHeight / 50f;
        backgroundScale.x = GameController.currentWidth * GlobalSettings.screenRatio / 50f;
        GameController.instance.ui.darkBackground.transform.localScale = backgroundScale;
        SpriteRenderer backgroundSprite = GameController.instance.ui.darkBackground.renderer as SpriteRenderer;
        backgroundSprite.color = new Color(0f, 0f, 0f, 0.65f);
        GameController.instance.ui.darkBackground.SetActive(false);
        gameObject.SetActive(false);

        // Cleared first because Dictionary.Add throws on a key that is already present, and the
        // static table survives when this Start runs again.
        tierQuantities.Clear();
        tierQuantities.Add("com.ralnozo.sillysausage.buygems1",50);
        tierQuantities.Add("com.ralnozo.sillysausage.buygems2",150);
        tierQuantities.Add("com.ralnozo.sillysausage.buygems3",600);

        // Only the first tier's price decides availability: without it all three buttons are
        // greyed and made unclickable, even if the other two prices exist.
        if (tierPrices.ContainsKey("com.ralnozo.sillysausage.buygems1"))
        {
            button1Price.setStringValue(tierPrices["com.ralnozo.sillysausage.buygems1"]);
        }
        else
        {
            greyButton1.SetActive(true);
            greyButton2.SetActive(true);
            greyButton3.SetActive(true);
            tier1Button.setClickable(false);
            tier2Button.setClickable(false);
            tier3Button.setClickable(false);
        }

        if (tierPrices.ContainsKey("com.ralnozo.sillysausage.buygems2"))
        {
            button2Price.setStringValue(tierPrices["com.ralnozo.sillysausage.buygems2"]); 
        }
        if (tierPrices.ContainsKey("com.ralnozo.sillysausage.buygems3"))
        {
            button3Price.setStringValue(tierPrices["com.ralnozo.sillysausage.buygems3"]);
        }

        // Price labels wider than 50 units are shrunk to fit, so a width of 70 gives a scale of 50
        // / 70 ≈ 0.71. getTotalSize is the unscaled width computed by setStringValue, so the price
        // must be set before this check.
        if (button1Price.getTotalSize() > 50)
        {
            button1Price.setScale2(50 / button1Price.getTotalSize());
        }
        if (button2Price.getTotalSize() > 50)
        {
            button2Price.setScale2(50 / button2Price.getTotalSize());
        }
        if (button3Price.getTotalSize() > 50)
        {
            button3Price.setScale2(50 / button3Price.getTotalSize());
        }

        button1Quantity.setStringValue(tierQuantities["com.ralnozo.sillysausage.buygems1"].ToString());
        button2Quantity.setStringValue(tierQuantities["com.ralnozo.sillysausage.buygems2"].ToString());
        button3Quantity.setStringValue(tierQuantities["com.ralnozo.sillysausage.buygems3"].ToString());
    }

    /// <summary>
    /// Static, so the values are shared by every store instance and stay across scene loads.
    /// </summary>
    public static Dictionary<string, int> tierQuantities = new Dictionary<string, int>();
    public static Dictionary<string, string> tierPrices = new Dictionary<string, string>();

    public void open()
    {
      
        // Calls made while the open pop is still running are ignored.
        if (openTimer == 0)
        {
            openTimer = 1;
            gameObject.SetActive(true);
            GameController.instance.ui.darkBackground.SetActive(true);

            GameController.instance.ui.cogButton.setClickable(false);
            GameController.instance.ui.checkpoint.close();

            Vector3 theScale = transform.localScale;
            theScale.x = 1.1f;
            theScale.y = 1.1f;
            transform.localScale = theScale;

            GameController.instance.pauseGame();
            SoundManager.instance.playSound(SoundManager.instance.menuOpenAudioClip, 0.8f, false);

            GameServices.TrackScreenView("Store");
        }
    }
    /// <summary>
    /// Undoes each change open made, so the cog becomes clickable again, the checkpoint reopens and
    /// the game resumes.
    /// </summary>
    public void close()
    {
        gameObject.SetActive(false);
        GameController.instance.ui.darkBackground.SetActive(false);
		GameController.instance.ui.cogButton.setClickable(true);
        GameController.instance.ui.checkpoint.open();
        GameController.instance.unpauseGame();
    }

    private void Update()
    {
        if (openTimer > 0)
        {
            // The timer is incremented before use, so the first frame gives 1 + (6 - 2) / 50 =
            // 1.08, followed by 1.06, 1.04 and 1.02. At timer 6 the scale reaches 1 and the pop
            // ends.
            openTimer++;
            Vector3 theScale = transform.localScale;
            theScale.x = 1f + (6 - openTimer) / 50f;
            theScale.y = 1f + (6 - openTimer) / 50f;
            if (theScale.x <= 1f)
            {
                openTimer = 0;
                theScale.x = 1f;
                theScale.y = 1f;
            }
            transform.localScale = theScale;
            
        }
        if (closeButton.isPressed())
        {
            close();
        }
        // While a tier button is held, its inner graphic is lowered 4 units so it looks pushed in;
        // otherwise it is put back at 0.
        if (tier1Button.isDown())
        {
            button1Inside.transform.localPosition = new Vector3(button1Inside.transform.localPosition.x, -4f, button1Inside.transform.localPosition.z);
        }
        else
        {
            button1Inside.transform.localPosition = new Vector3(button1Inside.transform.localPosition.x, 0f, button1Inside.transform.localPosition.z);
        }

        if (tier2Button.isDown())
        {
            button2Inside.transform.localPosition = new Vector3(button2Inside.transform.localPosition.x, -4f, button2Inside.transform.localPosition.z);
        }
        else
        {
            button2Inside.transform.localPosition = new Vector3(button2Inside.transform.localPosition.x, 0f, button2Inside.transform.localPosition.z);
        }

        if (tier3Button.isDown())
        {
            button3Inside.transform.localPosition = new Vector3(button3Inside.transform.localPosition.x, -4f, button3Inside.transform.localPosition.z);
        }
        else
        {
            button3Inside.transform.localPosition = new Vector3(button3Inside.transform.localPosition.x, 0f, button3Inside.transform.localPosition.z);
        }

        // isPressed consumes the release, so each tap sends one purchase request for that tier's
        // product id.
        if (tier1Button.isPressed())
        {
            GameServices.PurchaseConsumableInApp("com.ralnozo.sillysausage.buygems1");

        }
        if (tier2Button.isPressed())
        {
            GameServices.PurchaseConsumableInApp("com.ralnozo.sillysausage.buygems2");

        }
        if (tier3Button.isPressed())
        {
            GameServices.PurchaseConsumableInApp("com.ralnozo.sillysausage.buygems3");
        }
    }
}
