// The stand-in's own prefab format, JSON: {"name", "active", "position": [x, y], "size": [w, h],
// "components": [{"type": "Image", ...public fields or properties}], "children": [...]}.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    internal static class Prefab
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Instantiate(GameObject prefab, Transform parent)
        {
            GameObject root;
            Engine.building = true;
            try
            {
                root = Build(prefab.prefab, parent, prefab.name + "(Clone)");
            }
            finally
            {
                Engine.building = false;
            }
            Engine.AwakeTree(root.transform);
            return root;
        }

        private static GameObject Build(JObject json, Transform parent, string name)
        {
            GameObject gameObject = new GameObject(name ?? (string)json["name"]);
            RectTransform rectTransform = (RectTransform)gameObject.transform;
            if (parent != null)
            {
                rectTransform.SetParent(parent, false);
            }
            if (json["active"] != null && !(bool)json["active"])
            {
                gameObject.SetActive(false);
            }
            if (json["position"] is JArray position)
            {
                rectTransform.localPosition = new Vector3((float)position[0], (float)position[1]);
            }
            if (json["size"] is JArray size)
            {
                rectTransform.sizeDelta = new Vector2((float)size[0], (float)size[1]);
            }
            foreach (JObject data in json["components"] ?? new JArray())
            {
                Component component = gameObject.AddComponent(FindType((string)data["type"]));
                foreach (JProperty member in data.Properties().Where(p => p.Name != "type"))
                {
                    Set(component, member.Name, member.Value);
                }
            }
            foreach (JObject child in json["children"] ?? new JArray())
            {
                Build(child, rectTransform, null);
            }
            return gameObject;
        }

        private static void Set(Component component, string member, JToken value)
        {
            PropertyInfo property = component.GetType().GetProperty(member);
            FieldInfo field = component.GetType().GetField(member);
            Type type = property?.PropertyType ?? field.FieldType;
            object converted = type == typeof(Color)
                ? new Color((float)value[0], (float)value[1], (float)value[2], (float)value[3])
                : value.ToObject(type);
            if (property != null)
            {
                property.SetValue(component, converted);
            }
            else
            {
                field.SetValue(component, converted);
            }
        }

        /// <summary>
        /// Component types by class name, from the stand-in and from the game's scripts.
        /// </summary>
        private static Type FindType(string name)
        {
            if (!types.TryGetValue(name, out Type type))
            {
                Assembly.Load("Assembly-CSharp");
                type = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => a.GetTypes())
                    .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
                types[name] = type;
            }
            return type;
        }
    }
}
