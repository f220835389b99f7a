// Stands in for Unity's Input System package: an actions asset read from its .inputactions JSON, whose
// enabled actions fire performed on the frame when a key of their "<Keyboard>/..." bindings goes down.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.InputSystem
{
    public class InputActionAsset : Object
    {
        readonly List<InputActionMap> maps = new();

        public static InputActionAsset FromJson(string json)
        {
            var asset = new InputActionAsset();
            foreach (var m in JsonDocument.Parse(json).RootElement.GetProperty("maps").EnumerateArray())
            {
                var map = new InputActionMap { name = m.GetProperty("name").GetString() };
                foreach (var a in m.GetProperty("actions").EnumerateArray())
                    map.actions.Add(new InputAction { name = a.GetProperty("name").GetString() });
                foreach (var b in m.GetProperty("bindings").EnumerateArray())
                    map.FindAction(b.GetProperty("action").GetString())?.paths.Add(b.GetProperty("path").GetString());
                asset.maps.Add(map);
            }
            return asset;
        }

        public InputActionMap FindActionMap(string nameOrId) => maps.Find(m => m.name == nameOrId);
        /// <summary>
        /// Here only an exact action name matches, whereas the real asset also accepts an ID or a
        /// "map/action" path and ignores case.
        /// </summary>
        public InputAction FindAction(string actionNameOrId) => maps.Select(m => m.FindAction(actionNameOrId)).FirstOrDefault(a => a != null);
    }

    public class InputActionMap
    {
        public string name;
        internal readonly List<InputAction> actions = new();
        public InputAction FindAction(string actionNameOrId) => actions.Find(a => a.name == actionNameOrId);
    }

    public class InputAction
    {
        internal static readonly List<InputAction> live = new();
        public string name;
        internal readonly List<string> paths = new();
        public event Action<CallbackContext> performed;

        public struct CallbackContext { }

        public void Enable()
        {
            if (!live.Contains(this)) live.Add(this);
        }

        public void Disable() => live.Remove(this);

        internal static void Fire()
        {
            // Here only "<Keyboard>/" bindings whose rest parses as a KeyCode can fire, and only
            // on the frame that key goes down.
            foreach (var a in live.ToList())
                if (a.paths.Any(p => p.StartsWith("<Keyboard>/") && Enum.TryParse<KeyCode>(p[11..], true, out var k) && Input.GetKeyDown(k)))
                    a.performed?.Invoke(default);
        }
    }
}
