using Assets.Scripts.General;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example.Scenes
{
    /// <summary>
    /// Small makers of UI objects for the menu scenes (a canvas, a panel, a text, a button) and the
    /// message box prefab. UI positions are pixels from the screen centre (1080 x 1920). With
    /// asset = true the object is part of a prefab (it never wakes; its copies do).
    /// </summary>
    internal static class UiKit
    {
        internal static readonly Vector2 ScreenSize = new Vector2(1080f, 1920f);

        /// <summary>
        /// A UI object (RectTransform) under the parent; a zero size takes no touches.
        /// </summary>
        internal static GameObject Ui(string name, Transform parent, Vector2 position, Vector2 size, bool asset = false)
        {
            GameObject go;
            if (asset)
            {
                go = EngineHost.CreatePrefab(name, parent);
            }
            else
            {
                go = new GameObject(name);
                go.transform.SetParent(parent, false);
            }
            var rect = go.AddComponent<RectTransform>();
            rect.anchoredPosition = position;
            rect.sizeDelta = size;
            return go;
        }

        /// <summary>
        /// A root canvas covering the screen.
        /// </summary>
        internal static Canvas Canvas(string name, Transform parent = null, bool asset = false)
        {
            var go = Ui(name, parent, Vector2.zero, ScreenSize, asset);
            return go.AddComponent<Canvas>();
        }

        /// <summary>
        /// A full-screen screen of the menu: a canvas with a CanvasGroup and a background image.
        /// </summary>
        internal static GameObject Panel(string name, Transform parent, bool active)
        {
            var panel = Canvas(name, parent).gameObject;
            panel.AddComponent<CanvasGroup>();
            Image("Background", panel.transform, Vector2.zero, ScreenSize);
            panel.SetActive(active);
            return panel;
        }

        internal static Image Image(string name, Transform parent, Vector2 position, Vector2 size, bool asset = false)
        {
            var image = Ui(name, parent, position, size, asset).AddComponent<Image>();
            image.sprite = Sprite.Create(name);
            return image;
        }

        internal static Text Text(string name, Transform parent, string content, Vector2 position, bool asset = false)
        {
            var text = Ui(name, parent, position, new Vector2(800f, 100f), asset).AddComponent<Text>();
            text.text = content;
            return text;
        }

        /// <summary>
        /// A button with its label in a child Text; onClick, if given, is the listener the editor
        /// would have saved.
        /// </summary>
        internal static Button Button(string name, Transform parent, string label, Vector2 position,
            UnityAction onClick = null, bool asset = false, float width = 600f)
        {
            var go = Ui(name, parent, position, new Vector2(width, 140f), asset);
            go.AddComponent<Image>().sprite = Sprite.Create(name);
            var button = go.AddComponent<Button>();
            var text = Ui("Label", go.transform, Vector2.zero, Vector2.zero, asset).AddComponent<Text>();
            text.text = label;
            if (onClick != null)
            {
                button.onClick.AddListener(onClick);
            }
            return button;
        }

        /// <summary>
        /// The General/MessageBox prefab: a canvas over everything with a shade, the message and two
        /// buttons (MessageBox sets their labels and hides the left one for OK boxes).
        /// </summary>
        internal static MessageBox MessageBoxPrefab()
        {
            var root = Canvas("MessageBox", null, true).gameObject;
            Image("Shade", root.transform, Vector2.zero, ScreenSize, true).color = new Color(0f, 0f, 0f, 0.6f);
            Image("Box", root.transform, Vector2.zero, new Vector2(900f, 600f), true);
            var messageBox = root.AddComponent<MessageBox>();
            messageBox.text = Text("Message", root.transform, "", new Vector2(0f, 100f), true);
            messageBox.leftButton = Button("LeftButton", root.transform, "", new Vector2(-220f, -180f), null, true, 380f);
            messageBox.rightButton = Button("RightButton", root.transform, "", new Vector2(220f, -180f), null, true, 380f);
            return messageBox;
        }
    }
}
