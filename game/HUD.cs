/*
 * Draws the in-game overlay on each GUI call: an oxygen bar at top left, a pulsing damage square
 * that fades in while the player is in a cloud, a column of objective icons at top right, and edge
 * arrows toward tagged scene objects that are off screen. Awake gathers the tagged objects and
 * wraps each inspector texture in its own GUIStyle. OnGUI then reads Player._this and
 * ObjectiveCollect._this, so both must be assigned before the first GUI call. Besides the cached
 * arrays and styles, damageIndicatorAlpha is the only state carried from one call to the next.
 */
using System;

[Serializable]
public class HUD : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Each public texture is copied into the background of the private style with the same stem in
    /// Awake, and OnGUI draws only with the styles, so assigning a new texture after Awake does not
    /// change what is shown.
    /// </summary>
    public UnityEngine.Texture2D oxygenTexture;
    public UnityEngine.Texture2D backgroundTexture;
    private UnityEngine.GUIStyle oxygenStyle;
    private UnityEngine.GUIStyle backgroundStyle;
    /// <summary>
    /// Full and Empty pairs are chosen per objective row: Full while that objective's completion
    /// entry is null, Empty otherwise.
    /// </summary>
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
    /// <summary>
    /// One arrow texture per tag group; each array below is drawn with the arrow style of the same
    /// stem.
    /// </summary>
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
    /// <summary>
    /// Kept in [0,1], since Lerp clamps its factor and only ever moves toward 0 or toward 1.
    /// </summary>
    private float damageIndicatorAlpha; // = 0
    /// <summary>
    /// Filled once in Awake and only read afterwards; an element becomes null once its object is
    /// destroyed.
    /// </summary>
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
        // FindGameObjectsWithTag returns only active objects and an empty array when none match,
        // so drawArrows then draws nothing for that group; each tag must exist in the tag manager
        // or the call throws.
        medi = UnityEngine.GameObject.FindGameObjectsWithTag("MediPack");
        exits = UnityEngine.GameObject.FindGameObjectsWithTag("Exit");
        supply = UnityEngine.GameObject.FindGameObjectsWithTag("Supplies");
        humanM = UnityEngine.GameObject.FindGameObjectsWithTag("HumanM");
        humanF = UnityEngine.GameObject.FindGameObjectsWithTag("HumanF");
        humanM2 = UnityEngine.GameObject.FindGameObjectsWithTag("HumanM2");
        humanF2 = UnityEngine.GameObject.FindGameObjectsWithTag("HumanF2");
        cat = UnityEngine.GameObject.FindGameObjectsWithTag("Cat");
        dog = UnityEngine.GameObject.FindGameObjectsWithTag("Dog");
        // A bare GUIStyle has no border, padding or text, so each Box drawn with these styles
        // shows only its background texture stretched over the rect.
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
        // Starts fully transparent, so the overlay only appears after time spent in a cloud.
        damageIndicatorAlpha = 0;
    }

    /// <summary>
    /// Boxes are drawn in call order, so later elements (objective icons, then arrows) paint over
    /// earlier ones where they overlap.
    /// </summary>
    public virtual void OnGUI()
    {
        // Oxygen bar is half the screen high and a sixth of that wide. Screen.height / 2 is
        // integer division before the float conversion.
        float height = (UnityEngine.Screen.height / 2);
        // Example: a 400 px bar is 66.67 px wide.
        float width = (height / 6);
        // The group clips its children and makes their coordinates relative to (10,10).
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(10, 10, width, height));
        UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, width, height), UnityEngine.GUIContent.none, backgroundStyle);
        // Example: screen height 800 gives a 400 px bar; oxygen 0.25 gives emptyHeight = 300, so the
        // inner group starts at y 300 and is 100 high.
        float emptyHeight = (height - (height * Player._this.oxygen));
        // At oxygen 1, emptyHeight is 0 and the inner group covers the whole bar; at 0 the group
        // has no height and none of the oxygen texture shows.
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(0, emptyHeight, width, (height * Player._this.oxygen)));
        // Drawn at -emptyHeight inside the clipped group so the full-size texture is cropped from
        // the top, not squashed.
        UnityEngine.GUI.Box(new UnityEngine.Rect(0, -emptyHeight, width, height), UnityEngine.GUIContent.none, oxygenStyle);
        // Groups must be closed in reverse order of opening; the inner one ends first.
        UnityEngine.GUI.EndGroup();
        UnityEngine.GUI.EndGroup();
        // Damage overlay fades in or out at a rate of 3 per second while in a cloud.
        if (Player._this.isInCloud())
            damageIndicatorAlpha = UnityEngine.Mathf.Lerp(damageIndicatorAlpha, 1, (UnityEngine.Time.deltaTime * 3));
        else
            damageIndicatorAlpha = UnityEngine.Mathf.Lerp(damageIndicatorAlpha, 0, (UnityEngine.Time.deltaTime * 3));

        // Pulse in [0,1] from real time, so it keeps pulsing while timeScale is 0.
        float pulse = ((1 + UnityEngine.Mathf.Sin((UnityEngine.Time.realtimeSinceStartup * 4))) / 2);
        // counterPulse runs in opposite phase to pulse, and both are scaled to at most 10%.
        float counterPulse = ((1 - pulse) * 0.1f);
        // Scaled only after counterPulse has used the raw value, so the two add up to 0.1.
        pulse *= 0.1f;
        // Integer division again: an 800 px screen gives a 100 px square.
        height = (UnityEngine.Screen.height / 8);
        width = height;
        // Example: at raw pulse 1, widthShrink is 10 px and heightShrink 0 on a 100 px square;
        // half a cycle later these swap, so the square alternately narrows and flattens.
        float widthShrink = (width * pulse);
        float heightShrink = (height * counterPulse);
        // Shrunk by up to 10% and offset by half the shrink so the indicator stays centred beside
        // the oxygen bar.
        float x = (width + 20 + (widthShrink / 2));
        // Example: height 800 gives x = 120 plus half the shrink, past the bar, which ends near
        // 76.67.
        float y = (10 + (heightShrink / 2));
        // Alpha is applied only for the damage box and reset to 1 at once so later HUD elements
        // draw opaque.
        UnityEngine.Color color = UnityEngine.GUI.color;
        color.a = damageIndicatorAlpha;
        UnityEngine.GUI.color = color;
        UnityEngine.GUI.Box(new UnityEngine.Rect(x, y, (width - widthShrink), (height - heightShrink)), UnityEngine.GUIContent.none, damageIndicatorStyle);
        color = UnityEngine.GUI.color;
        color.a = 1;
        UnityEngine.GUI.color = color;
        // The texture's int height is promoted to float, so the ratio is not truncated. Example: a
        // 100 px row and a 200 by 100 texture give icons 200 px wide.
        height = (UnityEngine.Screen.height / 8);
        // Icon width keeps the shopping texture's aspect; every objective icon is sized by it.
        width = ((height / objShoppingTextureFull.height) * objShoppingTextureFull.width);
        // Completion and appearance arrays are read in parallel by index; a null completion entry
        // shows the Full icon, anything else the Empty one.
        int objectiveCount = ObjectiveCollect._this.getCompletion().Length;
        // Icons stack downward from the top-right corner, one row per objective.
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect((UnityEngine.Screen.width - width - 20), 20, width, (height * objectiveCount)));
        // The group is exactly count rows high, so each row i fills the band from height * i.
        for (int i = 0; i < objectiveCount; i++)
        {
            // An appearance name not among the eight below leaves style null for that row.
            UnityEngine.GUIStyle style = null;
            // Matching is exact string equality on appearance names, which differ from the scene
            // tags used for arrows (SurvivorM here, HumanM there).
            if (ObjectiveCollect._this.getAppearances()[i] == "ShoppingBag")
                style = (ObjectiveCollect._this.getCompletion()[i] == null) ? objShoppingStyleFull : objShoppingStyleEmpty;
            else if (ObjectiveCollect._this.getAppearances()[i] == "MediPack")
                style = (ObjectiveCollect._this.getCompletion()[i] == null) ? objMedipackStyleFull : objMedipackStyleEmpty;
            else if (ObjectiveCollect._this.getAppearances()[i] == "SurvivorM")
                style = (ObjectiveCollect._this.getCompletion()[i] == null) ? objHumanMStyleFull : objHumanMStyleEmpty;
            else if (ObjectiveCollect._this.getAppearances()[i] == "SurvivorF")
                style = (ObjectiveCollect._this.getCompletion()[i] == null) ? objHumanFStyleFull : objHumanFStyleEmpty;
            else if (ObjectiveCollect._this.getAppearances()[i] == "SurvivorM2")
                style = (ObjectiveCollect._this.getCompletion()[i] == null) ? objHumanM2StyleFull : objHumanM2StyleEmpty;
            else if (ObjectiveCollect._this.getAppearances()[i] == "SurvivorF2")
                style = (ObjectiveCollect._this.getCompletion()[i] == null) ? objHumanF2StyleFull : objHumanF2StyleEmpty;
            else if (ObjectiveCollect._this.getAppearances()[i] == "Cat")
                style = (ObjectiveCollect._this.getCompletion()[i] == null) ? objCatStyleFull : objCatStyleEmpty;
            else if (ObjectiveCollect._this.getAppearances()[i] == "Dog")
                style = (ObjectiveCollect._this.getCompletion()[i] == null) ? objDogStyleFull : objDogStyleEmpty;

            // Example: with 100 px rows the third objective (i = 2) sits at y 200 within the
            // group.
            UnityEngine.GUI.Box(new UnityEngine.Rect(0, (height * i), width, height), UnityEngine.GUIContent.none, style);
        }
        UnityEngine.GUI.EndGroup();
        // Arrows are a square a fourteenth of the screen high; the halves keep them fully on
        // screen.
        height = (UnityEngine.Screen.height / 14);
        width = height;
        float halfHeight = (height * 0.5f);
        float halfWidth = (width * 0.5f);
        // Groups are drawn in this order, so where arrows overlap the later group shows on top.
        drawArrows(medi, height, width, halfHeight, halfWidth, arrowMediStyle);
        drawArrows(supply, height, width, halfHeight, halfWidth, arrowSupplyStyle);
        drawArrows(humanM, height, width, halfHeight, halfWidth, arrowHumanMStyle);
        drawArrows(humanF, height, width, halfHeight, halfWidth, arrowHumanFStyle);
        drawArrows(humanM2, height, width, halfHeight, halfWidth, arrowHumanM2Style);
        drawArrows(humanF2, height, width, halfHeight, halfWidth, arrowHumanF2Style);
        drawArrows(cat, height, width, halfHeight, halfWidth, arrowCatStyle);
        drawArrows(dog, height, width, halfHeight, halfWidth, arrowDogStyle);
        // Exit arrows appear only once all objectives are complete.
        if (ObjectiveCollect._this.isComplete())
            drawArrows(exits, height, width, halfHeight, halfWidth, arrowExitStyle);
    }

    /// <summary>
    /// Draws an arrow only for targets off screen: the point is clamped to the screen edge and
    /// drawn only if clamping happened.
    /// </summary>
    public virtual void drawArrows(UnityEngine.GameObject[] targets, float height, float width, float halfHeight, float halfWidth, UnityEngine.GUIStyle style)
    {
        // Arrays come from Awake and are never null, but they may be empty.
        foreach (UnityEngine.GameObject target in targets)
        {
            if (target != null)
            {
                // Screen points have y up; the GUI box below flips it with Screen.height - y.
                UnityEngine.Vector3 point = UnityEngine.Camera.main.WorldToScreenPoint(target.transform.position);
                // Set by any clamp on either axis; an on-screen target leaves it false and draws
                // nothing.
                bool clamped = false;
                // Screen point in pixels with origin at bottom left. Example: on a 1280 by 800
                // screen a target at x -300 is moved to 28.5.
                if (point.x < halfWidth)
                {
                    point.x = halfWidth;
                    clamped = true;
                }
                else if (point.x > (UnityEngine.Screen.width - halfWidth))
                {
                    point.x = (UnityEngine.Screen.width - halfWidth);
                    clamped = true;
                }

                // Tested independently of x, so a target past a corner is clamped on both axes and
                // its arrow sits in that corner.
                if (point.y < halfHeight)
                {
                    point.y = halfHeight;
                    clamped = true;
                }
                else if (point.y > (UnityEngine.Screen.height - halfHeight))
                {
                    point.y = (UnityEngine.Screen.height - halfHeight);
                    clamped = true;
                }

                // The rect is centred on the clamped point, and the clamp keeps that centre at
                // least half a size from each edge, so the arrow touches the edge but stays on
                // screen. Continuing the example, a target at y 400 is drawn at (0, 371.5).
                if (clamped)
                    UnityEngine.GUI.Box(new UnityEngine.Rect((point.x - (width * 0.5f)), (UnityEngine.Screen.height - point.y - (height * 0.5f)), width, height), UnityEngine.GUIContent.none, style);
            }
        }
    }
}
