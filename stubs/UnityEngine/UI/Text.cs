// Stand-in for UnityEngine.UI.Text.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text { get; set; } = "";

        internal override string Describe()
        {
            return $"Text \"{text.Replace("\n", "\\n")}\" alpha {color.a:0.00}";
        }
    }
}
