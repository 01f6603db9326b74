// Stand-in for UnityEngine.JsonUtility: public fields, then OnAfterDeserialize on each receiver.
using System.Collections;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            // Newtonsoft also fills public properties and dictionaries, which Unity's JsonUtility
            // leaves alone.
            T result = JsonConvert.DeserializeObject<T>(json);
            AfterDeserialize(result);
            return result;
        }

        private static void AfterDeserialize(object value)
        {
            if (value == null || value is string)
            {
                return;
            }
            if (value is IEnumerable list)
            {
                foreach (object item in list)
                {
                    AfterDeserialize(item);
                }
                return;
            }
            foreach (System.Reflection.FieldInfo field in value.GetType().GetFields())
            {
                if (!field.FieldType.IsPrimitive && !field.FieldType.IsEnum)
                {
                    AfterDeserialize(field.GetValue(value));
                }
            }
            (value as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }
    }
}
