/*
 * Draws a red on-screen debug overlay showing smoothed frame time and FPS, the fixed-step rate,
 * the GameManager's FPS and its object counts.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{
private float deltaTime = 0.0f;
private float fixedDeltaTime = 0.0f;

private void Update()
{
// This is an exponential moving average: each frame moves the estimate 10% toward the latest
// delta.
deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
}

private void FixedUpdate()
{
fixedDeltaTime += (Time.fixedDeltaTime - fixedDeltaTime) * 0.1f;
}

void OnGUI()
{
int w = Screen.width, h = Screen.height;
GUIStyle style = new GUIStyle();
// Each text row is 2% of the screen height, and later rows are offset by that height plus one
// pixel.
Rect rect = new Rect(0, 0, w, h * 2 / 100);
style.alignment = TextAnchor.UpperLeft;
style.fontSize = h * 2 / 100;
style.normal.textColor = new Color(1.0f, 0.0f, 0.0f, 1.0f);
float msec = deltaTime * 1000.0f;
float fps = 1.0f / deltaTime;
string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
GUI.Label(rect, text, style);

msec = fixedDeltaTime * 1000.0f;
fps = 1.0f / fixedDeltaTime;
rect.y = h * 2 / 100 + 1;
text = string.Format("(fixed {0:0.} fps / {1:0.} fps)", fps, GameManager.Instance.GetFps());
GUI.Label(rect, text, style);

rect.y = (h * 2 / 100 + 1) * 2;
GUI.Label(rect, GameManager.Instance.DebugGetObjCountString(), style);
}
}
