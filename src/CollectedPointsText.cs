/*
 * Collected-points label that fades from fullColor to endColor, grows, and slides left from x 0 to
 * x -2, then destroys itself after about two thirds of a second.
 */
using UnityEngine;

public class CollectedPointsText : MonoBehaviour {

    private float fadeTime;
    public Color fullColor;
    public Color endColor;
    private TextMesh collectedText;

    // Use this for initialization
    void Start()
    {
        fadeTime = 0;
        collectedText = GetComponent<TextMesh>();
    }

    // Update is called once per frame
    void Update()
    {

        // At 1.5 per second, halfway (0.33 s) puts the label at x -1 with a scale of 0.085. Lerp
        // clamps, so overshoot past 1 holds the end values.
        fadeTime += 1.5f * Time.deltaTime;
        collectedText.color = Color.Lerp(fullColor, endColor, fadeTime);

        transform.localScale = Vector3.Lerp(new Vector3(0.05f, 0.05f, 0.05f), new Vector3(0.12f, 0.12f, 0.12f), fadeTime);
        transform.localPosition = Vector3.Lerp(new Vector3(0, 0.6f, 3), new Vector3(-2, 0.6f, 3), fadeTime);

        if (fadeTime >= 1)
        {
            Destroy(gameObject);
        }
    }
}
