/*
 * Registers Unity's UI Shadow effect under the Gamestrap UI component menu.
 */
using UnityEngine;

namespace Gamestrap
{
    [AddComponentMenu("UI/Gamestrap UI/Shadow")]
    public class ShadowEffect : UnityEngine.UI.Shadow
    {
    }
}
