// Stand-in for Unity's 2D, UI, event-system and UnityEvent types: blank placeholder sprites with a
// name and size, PNG sizes read from the file's header, animators that keep their parameters, and
// pointer events that the host raises. Not Unity's code: written from the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Reads the size from a PNG's header; false when the data is no PNG.</summary>
        public bool LoadImage(byte[] data)
        {
            // Unity also takes JPG data and loads the pixels. This stub accepts only a PNG
            // signature and reads the big-endian width and height from the IHDR chunk, keeping no
            // pixels.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    /// <summary>A blank placeholder: a name and a size.</summary>
    public class Sprite : Object
    {
        public Rect rect;
        public Texture2D texture;
        public Sprite(string name, float width, float height) { this.name = name; rect = new Rect(0, 0, width, height); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(texture.name, rect.width, rect.height) { texture = texture }; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
        public override string Describe() { return string.Format("sprite={0} alpha={1:0.##} order={2}", sprite?.name, color.a, sortingOrder); }
    }

    public class CanvasGroup : Behaviour
    {
        float a = 1;
        public float alpha { get { return a; } set { a = Mathf.Clamp01(value); } }
        public override string Describe() { return string.Format("alpha={0:0.##}", alpha); }
    }

    public class Camera : Behaviour
    {
        public float depth, orthographicSize = 5;
        public override string Describe() { return string.Format("camera size={0:0.###} depth={1} at {2}", orthographicSize, depth, transform.localPosition); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public override string Describe() { return isPlaying ? "particles playing" : null; }
    }

    public struct AnimatorStateInfo { public int fullPathHash; public float normalizedTime; }

    /// <summary>No clips run: parameters and triggers are kept and can be read.</summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        AnimatorStateInfo state;
        /// <summary>
        /// A trigger stays set until ResetTrigger, while Unity clears it once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = "trigger"; }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        /// <summary>
        /// Until Play is called this returns a zero state, and its normalizedTime never moves,
        /// while Unity reports the playing state and its advancing time.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return state; }
        public void Play(int stateNameHash, int layer, float normalizedTime) { state = new AnimatorStateInfo { fullPathHash = stateNameHash, normalizedTime = normalizedTime }; }
        public override string Describe() { return parameters.Count == 0 ? null : "animator " + string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value)); }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        List<Sprite> sprites;
        public SpriteAtlas(params Sprite[] sprites) { this.sprites = sprites.ToList(); }
        /// <summary>
        /// Unity's GetSprite returns a clone of the matching sprite, while this returns the same
        /// instance on each call.
        /// </summary>
        public Sprite GetSprite(string name) { return sprites.FirstOrDefault(s => s.name == name); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public void SetNativeSize() { if (sprite) ((RectTransform)transform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height); }
        public override string Describe() { return string.Format("image={0} alpha={1:0.##}", sprite?.name, color.a); }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public override string Describe() { return interactable ? "button" : "button (not interactable)"; }
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn;
        public override string Describe() { return "toggle " + (isOn ? "on" : "off"); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public class PointerEventData { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    public abstract class UnityEventBase
    {
        protected List<Delegate> listeners = new List<Delegate>();
        protected void Call(params object[] args) { foreach (var l in listeners.ToList()) l.DynamicInvoke(args); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void Invoke(T0 arg0) { Call(arg0); }
    }

    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0, T1, T2> call) { listeners.Remove(call); }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { Call(arg0, arg1, arg2); }
    }
}
