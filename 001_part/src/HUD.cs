using System;

[Serializable]
public class HUD : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture2D oxygenTexture;
    public UnityEngine.Texture2D backgroundTexture;
    private UnityEngine.GUIStyle oxygenStyle;
    private UnityEngine.GUIStyle backgroundStyle;
    public UnityEngine.Texture2D objShoppingTextureFull;
    public UnityEngine.Texture2D objShoppingTextureEmpty;
    public UnityEngine.Texture2D objMedipackTextureFull;
    public UnityEngine.Texture2D objMedipackTextureEmpty;
    public UnityEngine.Texture2D objHumanMTextureFull;
    public UnityEngine.Texture2D objHumanMTextureEmpty;
    public UnityEngine.Texture2D objHumanFTextureFull;
    public UnityEngine.Texture2D objHumanFTextureEmpty;
    public UnityEngine.Texture2D objHumanM2TextureFull;
    public UnityEngine.Texture2D objHumanM2TextureEmpty;
    public UnityEngine.Texture2D objHumanF2TextureFull;
    public UnityEngine.Texture2D objHumanF2TextureEmpty;
    public UnityEngine.Texture2D objCatTextureFull;
    public UnityEngine.Texture2D objCatTextureEmpty;
    public UnityEngine.Texture2D objDogTextureFull;
    public UnityEngine.Texture2D objDogTextureEmpty;
    private UnityEngine.GUIStyle objShoppingStyleFull;
    private UnityEngine.GUIStyle objShoppingStyleEmpty;
    private UnityEngine.GUIStyle objMedipackStyleFull;
    private UnityEngine.GUIStyle objMedipackStyleEmpty;
    private UnityEngine.GUIStyle objHumanMStyleFull;
    private UnityEngine.GUIStyle objHumanMStyleEmpty;
    private UnityEngine.GUIStyle objHumanFStyleFull;
    private UnityEngine.GUIStyle objHumanFStyleEmpty;
    private UnityEngine.GUIStyle objHumanM2StyleFull;
    private UnityEngine.GUIStyle objHumanM2StyleEmpty;
    private UnityEngine.GUIStyle objHumanF2StyleFull;
    private UnityEngine.GUIStyle objHumanF2StyleEmpty;
    private UnityEngine.GUIStyle objCatStyleFull;
    private UnityEngine.GUIStyle objCatStyleEmpty;
    private UnityEngine.GUIStyle objDogStyleFull;
    private UnityEngine.GUIStyle objDogStyleEmpty;
    public UnityEngine.Texture2D arrowMediTexture;
    private UnityEngine.GUIStyle arrowMediStyle;
    public UnityEngine.Texture2D arrowExitTexture;
    private UnityEngine.GUIStyle arrowExitStyle;
    public UnityEngine.Texture2D arrowSupplyTexture;
    private UnityEngine.GUIStyle arrowSupplyStyle;
    public UnityEngine.Texture2D arrowHumanMTexture;
    private UnityEngine.GUIStyle arrowHumanMStyle;
    public UnityEngine.Texture2D arrowHumanFTexture;
    private UnityEngine.GUIStyle arrowHumanFStyle;
    public UnityEngine.Texture2D arrowHumanM2Texture;
    private UnityEngine.GUIStyle arrowHumanM2Style;
    public UnityEngine.Texture2D arrowHumanF2Texture;
    private UnityEngine.GUIStyle arrowHumanF2Style;
    public UnityEngine.Texture2D arrowCatTexture;
    private UnityEngine.GUIStyle arrowCatStyle;
    public UnityEngine.Texture2D arrowDogTexture;
    private UnityEngine.GUIStyle arrowDogStyle;
    public UnityEngine.Texture2D damageIndicatorTexture;
    private UnityEngine.GUIStyle damageIndicatorStyle;
    private float damageIndicatorAlpha; // = 0
    private UnityEngine.GameObject[] medi;
    private UnityEngine.GameObject[] exits;
    private UnityEngine.GameObject[] supply;
    private UnityEngine.GameObject[] humanM;
    private UnityEngine.GameObject[] humanF;
    private UnityEngine.GameObject[] humanM2;
    private UnityEngine.GameObject[] humanF2;
    private UnityEngine.GameObject[] cat;
    private UnityEngine.GameObject[] dog;

    /// <summary>
    /// Targets are gathered once here; objects spawned later never get arrows, and destroyed ones
    /// compare equal to null and are skipped in drawArrows.
    /// </summary>
    public virtual void Awake()
    {
        medi = UnityEngine.GameObject.FindGameObjectsWithTag("MediPack");
        exits = UnityEngine.GameObject.FindGameObjectsWithTag("Exit");
        supply = UnityEngine.GameObject.FindGameObjectsWithTag("Supplies");
        humanM = UnityEngine.GameObject.FindGameObjectsWithTag("HumanM");
        humanF = UnityEngine.GameObject.FindGameObjectsWithTag("HumanF");
        humanM2 = UnityEngine.GameObject.FindGameObjectsWithTag("HumanM2");
        humanF2 = UnityEngine.GameObject.FindGameObjectsWithTag("HumanF2");
        cat = UnityEngine.GameObject.FindGameObjectsWithTag("Cat");
        dog = UnityEngine.GameObject.FindGameObjectsWithTag("Dog");
        oxygenStyle = new UnityEngine.GUIStyle();
        oxygenStyle.normal.background = oxygenTexture;
        backgroundStyle = new UnityEngine.GUIStyle();
        backgroundStyle.normal.background = backgroundTexture;
        objShoppingStyleFull = new UnityEngine.GUIStyle();
        objShoppingStyleFull.normal.background = objShoppingTextureFull;
        objShoppingStyleEmpty = new UnityEngine.GUIStyle();
        objShoppingStyleEmpty.normal.background = objShoppingTextureEmpty;
        objMedipackStyleFull = new UnityEngine.GUIStyle();
        objMedipackStyleFull.normal.background = objMedipackTextureFull;
        objMedipackStyleEmpty = new UnityEngine.GUIStyle();
        objMedipackStyleEmpty.normal.background = objMedipackTextureEmpty;
        objHumanMStyleFull = new UnityEngine.GUIStyle();
        objHumanMStyleFull.normal.background = objHumanMTextureFull;
        objHumanMStyleEmpty = new UnityEngine.GUIStyle();
        objHumanMStyleEmpty.normal.background = objHumanMTextureEmpty;
        objHumanFStyleFull = new UnityEngine.GUIStyle();
        objHumanFStyleFull.normal.background = objHumanFTextureFull;
        objHumanFStyleEmpty = new UnityEngine.GUIStyle();
        objHumanFStyleEmpty.normal.background = objHumanFTextureEmpty;
        objHumanM2StyleFull = new UnityEngine.GUIStyle();
        objHumanM2StyleFull.normal.background = objHumanM2TextureFull;
        objHumanM2StyleEmpty = new UnityEngine.GUIStyle();
        objHumanM2StyleEmpty.normal.background = objHumanM2TextureEmpty;
        objHumanF2StyleFull = new UnityEngine.GUIStyle();
        objHumanF2StyleFull.normal.background = objHumanF2TextureFull;
        objHumanF2StyleEmpty = new UnityEngine.GUIStyle();
        objHumanF2StyleEmpty.normal.background = objHumanF2TextureEmpty;
        objCatStyleFull = new UnityEngine.GUIStyle();
        objCatStyleFull.normal.background = objCatTextureFull;
        objCatStyleEmpty = new UnityEngine.GUIStyle();
        objCatStyleEmpty.normal.background = objCatTextureEmpty;
        objDogStyleFull = new UnityEngine.GUIStyle();
        objDogStyleFull.normal.background = objDogTextureFull;
        objDogStyleEmpty = new UnityEngine.GUIStyle();
        objDogStyleEmpty.normal.background = objDogTextureEmpty;
        arrowMediStyle = new UnityEngine.GUIStyle();
        arrowMediStyle.normal.background = arrowMediTexture;
        arrowExitStyle = new UnityEngine.GUIStyle();
        arrowExitStyle.normal.background = arrowExitTexture;
        arrowSupplyStyle = new UnityEngine.GUIStyle();
        arrowSupplyStyle.normal.background = arrowSupplyTexture;
        arrowHumanMStyle = new UnityEngine.GUIStyle();
        arrowHumanMStyle.normal.background = arrowHumanMTexture;
        arrowHumanFStyle = new UnityEngine.GUIStyle();
        arrowHumanFStyle.normal.background = arrowHumanFTexture;
        arrowHumanM2Style = new UnityEngine.GUIStyle();
        arrowHumanM2Style.normal.background = arrowHumanM2Texture;
        arrowHumanF2Style = new UnityEngine.GUIStyle();
        arrowHumanF2Style.normal.background = arrowHumanF2Texture;
        arrowCatStyle = new UnityEngine.GUIStyle();
        arrowCatStyle.normal.background = arrowCatTexture;
        arrowDogStyle = new UnityEngine.GUIStyle();
        arrowDogStyle.normal.background = arrowDogTexture;
        damageIndicatorStyle = new UnityEngine.GUIStyle();
        damageIndicatorStyle.normal.background = damageIndicatorTexture;
        damageIndicatorAlpha = 0;
    }

    public virtual void OnGUI()
    {
        // Oxygen bar is half the screen high and a sixth of that wide. Screen.height / 2 is
        // integer division before the float conversion.
        float num = (UnityEngine.Screen.height / 2);
        float num2 = (num / 6);
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(10, 10, num2, num));
        UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, num2, num), UnityEngine.GUIContent.none, backgroundStyle);
        // Example: height 800 gives a 400 px bar; oxygen 0.25 gives num3 = 300, so the inner group
        // starts at y 300 and is 100 high.
        float num3 = (num - (num * Player._this.oxygen));
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(0, num3, num2, (num * Player._this.oxygen)));
        // Drawn at -num3 inside the clipped group so the full-size texture is cropped from the
        // top, not squashed.
        UnityEngine.GUI.Box(new UnityEngine.Rect(0, -num3, num2, num), UnityEngine.GUIContent.none, oxygenStyle);
        UnityEngine.GUI.EndGroup();
        UnityEngine.GUI.EndGroup();
        // Damage overlay fades in or out at a rate of 3 per second while in a cloud.
        if (Player._this.isInCloud())
            damageIndicatorAlpha = UnityEngine.Mathf.Lerp(damageIndicatorAlpha, 1, (UnityEngine.Time.deltaTime * 3));
        else
            damageIndicatorAlpha = UnityEngine.Mathf.Lerp(damageIndicatorAlpha, 0, (UnityEngine.Time.deltaTime * 3));

        // Pulse in [0,1] from real time, so it keeps pulsing while timeScale is 0.
        float num4 = ((1 + UnityEngine.Mathf.Sin((UnityEngine.Time.realtimeSinceStartup * 4))) / 2);
        // num5 runs in opposite phase to num4, and both are scaled to at most 10%.
        float num5 = ((1 - num4) * 0.1f);
        num4 *= 0.1f;
        num = (UnityEngine.Screen.height / 8);
        num2 = num;
        float num6 = (num2 * num4);
        float num7 = (num * num5);
        // Shrunk by up to 10% and offset by half the shrink so the indicator stays centred beside
        // the oxygen bar.
        float num8 = (num2 + 20 + (num6 / 2));
        float num9 = (10 + (num7 / 2));
        float a = damageIndicatorAlpha;
        // Alpha is applied only for the damage box and reset to 1 at once so later HUD elements
        // draw opaque.
        UnityEngine.Color color = UnityEngine.GUI.color;
        color.a = a;
        UnityEngine.GUI.color = color;
        UnityEngine.GUI.Box(new UnityEngine.Rect(num8, num9, (num2 - num6), (num - num7)), UnityEngine.GUIContent.none, damageIndicatorStyle);
        UnityEngine.Color color2 = UnityEngine.GUI.color;
        color2.a = 1;
        UnityEngine.GUI.color = color2;
        num = (UnityEngine.Screen.height / 8);
        // Icon width keeps the shopping texture's aspect; every objective icon is sized by it.
        num2 = ((num / objShoppingTextureFull.height) * objShoppingTextureFull.width);
        // Completion and appearance arrays are read in parallel by index; a null completion entry
        // shows the Full icon, anything else the Empty one.
        int num12 = ObjectiveCollect._this.getCompletion().Length;
        // Icons stack downward from the top-right corner, one row per objective.
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect((UnityEngine.Screen.width - num2 - 20), 20, num2, (num * num12)));
        for (int i = 0; i < num12; i++)
        {
            UnityEngine.GUIStyle gUIStyle = null;
            if (ObjectiveCollect._this.getAppearances()[i] == "ShoppingBag")
                gUIStyle = (ObjectiveCollect._this.getCompletion()[i] == null) ? objShoppingStyleFull : objShoppingStyleEmpty;
            else if (ObjectiveCollect._this.getAppearances()[i] == "MediPack")
                gUIStyle = (ObjectiveCollect._this.getCompletion()[i] == null) ? objMedipackStyleFull : objMedipackStyleEmpty;
            else if (ObjectiveCollect._this.getAppearances()[i] == "SurvivorM")
                gUIStyle = (ObjectiveCollect._this.getCompletion()[i] == null) ? objHumanMStyleFull : objHumanMStyleEmpty;
            else if (ObjectiveCollect._this.getAppearances()[i] == "SurvivorF")
                gUIStyle = (ObjectiveCollect._this.getCompletion()[i] == null) ? objHumanFStyleFull : objHumanFStyleEmpty;
            else if (ObjectiveCollect._this.getAppearances()[i] == "SurvivorM2")
                gUIStyle = (ObjectiveCollect._this.getCompletion()[i] == null) ? objHumanM2StyleFull : objHumanM2StyleEmpty;
            else if (ObjectiveCollect._this.getAppearances()[i] == "SurvivorF2")
                gUIStyle = (ObjectiveCollect._this.getCompletion()[i] == null) ? objHumanF2StyleFull : objHumanF2StyleEmpty;
            else if (ObjectiveCollect._this.getAppearances()[i] == "Cat")
                gUIStyle = (ObjectiveCollect._this.getCompletion()[i] == null) ? objCatStyleFull : objCatStyleEmpty;
            else if (ObjectiveCollect._this.getAppearances()[i] == "Dog")
                gUIStyle = (ObjectiveCollect._this.getCompletion()[i] == null) ? objDogStyleFull : objDogStyleEmpty;

            UnityEngine.GUI.Box(new UnityEngine.Rect(0, (num * i), num2, num), UnityEngine.GUIContent.none, gUIStyle);
        }
        UnityEngine.GUI.EndGroup();
        // Arrows are a square a fourteenth of the screen high; the halves keep them fully on
        // screen.
        num = (UnityEngine.Screen.height / 14);
        num2 = num;
        float num13 = (num * 0.5f);
        float num14 = (num2 * 0.5f);
        drawArrows(medi, num, num2, num13, num14, arrowMediStyle);
        drawArrows(supply, num, num2, num13, num14, arrowSupplyStyle);
        drawArrows(humanM, num, num2, num13, num14, arrowHumanMStyle);
        drawArrows(humanF, num, num2, num13, num14, arrowHumanFStyle);
        drawArrows(humanM2, num, num2, num13, num14, arrowHumanM2Style);
        drawArrows(humanF2, num, num2, num13, num14, arrowHumanF2Style);
        drawArrows(cat, num, num2, num13, num14, arrowCatStyle);
        drawArrows(dog, num, num2, num13, num14, arrowDogStyle);
        // Exit arrows appear only once all objectives are complete.
        if (ObjectiveCollect._this.isComplete())
            drawArrows(exits, num, num2, num13, num14, arrowExitStyle);
    }

    /// <summary>
    /// Draws an arrow only for targets off screen: the point is clamped to the screen edge and
    /// drawn only if clamping happened.
    /// </summary>
    public virtual void drawArrows(UnityEngine.GameObject[] list, float h, float w, float hh, float hw, UnityEngine.GUIStyle style)
    {
        UnityEngine.GameObject[] array = list;
        for (int i = 0; i < array.Length; i++)
        {
            UnityEngine.GameObject gameObject = array[i];
            if (gameObject != null)
            {
                // Screen points have y up; the GUI box below flips it with Screen.height - y.
                UnityEngine.Vector3 vector = UnityEngine.Camera.main.WorldToScreenPoint(gameObject.transform.position);
                bool flag = false;
                if (!(vector.x >= hw))
                {
                    vector.x = hw;
                    flag = true;
                }
                else if (!(vector.x <= (UnityEngine.Screen.width - hw)))
                {
                    vector.x = (UnityEngine.Screen.width - hw);
                    flag = true;
                }

                if (!(vector.y >= hh))
                {
                    vector.y = hh;
                    flag = true;
                }
                else if (!(vector.y <= (UnityEngine.Screen.height - hh)))
                {
                    vector.y = (UnityEngine.Screen.height - hh);
                    flag = true;
                }

                if (flag)
                    UnityEngine.GUI.Box(new UnityEngine.Rect((vector.x - (w * 0.5f)), (UnityEngine.Screen.height - vector.y - (h * 0.5f)), w, h), UnityEngine.GUIContent.none, style);
            }
        }
    }
}
