/*
 * Extension helpers for NGUI views; the Ex setters skip a null target instead of throwing, and
 * SetActiveEx calls SetActive only when the state differs.
 */
using UnityEngine;

namespace BrireRel
{
    public static class UIViewEx
    {
        public static void SetActiveEx(this GameObject gobj, bool _bool)
        {
            if (gobj != null && gobj.activeSelf != _bool)
            {
                gobj.SetActive(_bool);
            }
        }

        public static void SetActiveEx(this Component component, bool isActive)
        {
            if (component != null)
            {
                // Goes through the GameObject overload so the same change check applies.
                component.gameObject.SetActiveEx(isActive);
            }
        }

        public static void SetTextEx(this UILabel label, string text)
        {
            if (label != null)
            {
                label.text = text;
            }
        }

        public static void SetColorEx(this UIWidget widget, Color32 color, bool includeChildren)
        {
            if (widget != null)
            {
                widget.color = color;
            }
        }

        public static void SetSpriteNameEx(this UISprite sprite, string spriteName)
        {
            if (sprite != null)
            {
                sprite.spriteName = spriteName;
            }
        }

        /// <summary>The sprite of the atlas entry with this id.</summary>
        public static void spriteName_UIAtlas(this UISprite sprite, string uniqueId)
        {
            // Forwards to SetSpriteNameEx, so a null sprite is skipped.
            sprite.SetSpriteNameEx(uniqueId);
        }

        public static void SetLocalVector3_X(Transform transform, float x)
        {
            // localPosition returns a struct copy, so x is changed on the copy and the whole
            // vector written back; without that write the transform would not move.
            Vector3 position = transform.localPosition;
            position.x = x;
            transform.localPosition = position;
        }
    }
}
