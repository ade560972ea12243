// Unity エンジンの代役 (stand-in for the Unity engine): UI の Button, Toggle, Dropdown, InputField
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// 押せるボタン
    /// </summary>
    public partial class Button : UIBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    /// <summary>
    /// オンとオフを切り替えるスイッチ
    /// </summary>
    public partial class Toggle : UIBehaviour
    {
        public bool isOn { get; set; }
    }

    /// <summary>
    /// 選択肢から一つを選ぶ部品
    /// </summary>
    public partial class Dropdown : UIBehaviour
    {
        /// <summary>
        /// 選択肢一つ分
        /// </summary>
        public partial class OptionData
        {
            public string text { get; set; }

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        Text caption;
        int selected;

        public List<OptionData> options { get; set; } = new List<OptionData>();

        /// <summary> 選んだ項目の番号 (変えるとその項目の文字が captionText に出る) </summary>
        public int value
        {
            get { return selected; }
            set { selected = value; captionText.text = options[value].text; }
        }

        /// <summary> 選んだ項目を見せる文字 (シーンで結ばれていなければ子に作る) </summary>
        public Text captionText
        {
            get { return caption != null ? caption : caption = NewChild("Label").AddComponent<Text>(); }
            set { caption = value; }
        }
    }

    /// <summary>
    /// 文字を入力する欄
    /// </summary>
    public partial class InputField : UIBehaviour
    {
        public string text { get; set; } = "";
    }
}
