/*
 * Stand-in for the experimental Input System's InputActionAsset: action maps read from an
 * .inputactions JSON file; Instantiate copies it whole.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine.Experimental.Input.Utilities;

namespace UnityEngine.Experimental.Input
{
    /// <summary>
    /// FromJson skips composite header bindings. It gives each part binding its direction and any
    /// other binding (1, 0). Copy, used by Instantiate, clones the maps, so the copy's actions
    /// start disabled with no callbacks.
    /// </summary>
    public class InputActionAsset : ScriptableObject
    {
        private List<InputActionMap> maps = new List<InputActionMap>();

        /// <summary>
        /// Reads each map's actions and bindings; a composite's parts (up, down, left, right)
        /// bind directions, any other binding a button.
        /// </summary>
        public static InputActionAsset FromJson(string json)
        {
            var asset = new InputActionAsset();
            foreach (JsonElement map in JsonDocument.Parse(json).RootElement.GetProperty("maps").EnumerateArray())
            {
                var actionMap = new InputActionMap { name = map.GetProperty("name").GetString() };
                foreach (JsonElement action in map.GetProperty("actions").EnumerateArray())
                {
                    actionMap.actions.Add(new InputAction { name = action.GetProperty("name").GetString() });
                }
                foreach (JsonElement binding in map.GetProperty("bindings").EnumerateArray())
                {
                    if (binding.TryGetProperty("isComposite", out JsonElement composite) && composite.GetBoolean())
                    {
                        continue;
                    }
                    bool part = binding.TryGetProperty("isPartOfComposite", out JsonElement isPart) && isPart.GetBoolean();
                    actionMap.GetAction(binding.GetProperty("action").GetString()).bindings.Add((
                        ControlPath.ToKey(binding.GetProperty("path").GetString()),
                        part ? ControlPath.Direction(binding.GetProperty("name").GetString()) : Vector2.right));
                }
                asset.maps.Add(actionMap);
            }
            return asset;
        }

        public InputActionMap GetActionMap(string name) => maps.Find(m => m.name == name);

        internal override Object Copy() => new InputActionAsset { name = name, maps = maps.Select(m => m.Clone()).ToList() };
    }
}
