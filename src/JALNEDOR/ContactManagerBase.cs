/*
 * Base for a support-contact screen. Subclasses supply the texts, categories, caution and ids, and
 * this class fills the UI and opens the device mail app with a prefilled message. Initialize runs
 * on every enable, rebuilds the dropdown from Category and reselects the index last stored by
 * ChangeDropDown. OpenMailer turns the typed name into a gmail.com address. It then builds a body
 * from the category text, the caution and device details, URL-escapes the subject and body, and
 * opens a mailto link to the address kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Text;

namespace JALNEDOR
{
    /// <summary>
    ///  問合せ＆フィードバック（ユーザーサポート）
    /// </summary>
    public abstract class ContactManagerBase : MonoBehaviour
    {
        /// <summary>カテゴリーのドロップダウン</summary>
        [SerializeField]
        protected Dropdown _dropdown;

        /// <summary>Gmailの入力フィールド</summary>
        [SerializeField]
        protected InputField _gmailInputField;

        /// <summary>タイトルのテキスト表示</summary>
        [SerializeField]
        protected Text _titleText;

        /// <summary>説明文のテキスト表示</summary>
        [SerializeField]
        protected Text _descriptionText;

        /// <summary>エラーメールアドレスの例をテキスト表示</summary>
        [SerializeField]
        protected Text _exampleMailAddressText;

        /// <summary>エラー文のテキスト表示</summary>
        [SerializeField]
        protected Text _errorText;

        [SerializeField]
        protected string _mailAddressDfault = "support@mail.example";

        /// <summary>選択したトグルの番号 </summary>
        protected int _nowSelectToggleIndex;

        /// <summary>ドロップダウンの番号 </summary>
        protected int _dropDownIndex = 0;

        protected abstract string TitleText { get; }
        protected abstract string DescriptionText { get; }
        protected abstract string ErrorText { get; }
        protected abstract string ExampleMailAddress { get; }
        protected abstract string GenerateId { get; }
        protected abstract string PublicId { get; }
        protected abstract string Caution { get; }

        protected abstract KeyValuePair<string, string>[] Category { get; }

        /// <summary>
        /// The key includes the runtime subclass name, so each subclass keeps its own stored
        /// address.
        /// </summary>
        protected virtual string MailAddressKey { get { return GetType().Name + ".MailAddressKey"; } }

        public virtual string MailAddress
        {
            // Falls back to the serialized default when nothing is stored under the key.
            get { return PlayerPrefs.GetString(MailAddressKey, _mailAddressDfault); }
            set { PlayerPrefs.SetString(MailAddressKey, value); }
        }

        public virtual void Initialize()
        {
            if (_titleText != null)
            {
                _titleText.text = TitleText;
            }

            if (_descriptionText != null)
            {
                _descriptionText.text = DescriptionText;
            }

            if (_exampleMailAddressText != null)
            {
                _exampleMailAddressText.text = ExampleMailAddress;
            }

            if (_errorText != null)
            {
                _errorText.text = ErrorText;
                // The error text starts hidden, and ErrorGmail shows it on demand.
                _errorText.gameObject.SetActive(false);
            }

            SetDropDown(Category);
        }

        protected virtual void OnEnable()
        {
            Initialize();
        }

        protected virtual void ErrorGmail()
        {
            // Calls are ignored while the message is visible, so repeated taps do not stack
            // timers. The message hides 2 seconds after it first appeared.
            if (_errorText == null || _errorText.gameObject.activeSelf) return;

            _errorText.gameObject.SetActive(true);
            DelayProcess(2f, () =>
            {
                _errorText.gameObject.SetActive(false);
            });
        }

        protected virtual void DelayProcess(float seconds, Action action)
        {
            StartCoroutine(DelayProcessThread(seconds, action));
        }

        /// <summary>コルーチン</summary>
        protected virtual IEnumerator DelayProcessThread(float seconds, Action action)
        {
            // A null action ends the coroutine at once, without waiting.
            if (action == null)
            {
                yield break;
            }

            yield return new WaitForSeconds(seconds);
            action();
        }

        public virtual void OpenMailer()
        {
            // Rejects a missing field, empty input, or input equal to the example address shown to
            // the user.
            if (_gmailInputField == null || _exampleMailAddressText == null ||
                _gmailInputField.text == _exampleMailAddressText.text || string.IsNullOrEmpty(_gmailInputField.text))
            {
                ErrorGmail();
                return;
            }

            //Gmailの＠以下をgmail.comに変更
            int atIndex = _gmailInputField.text.IndexOf("@");
            if (atIndex > 0)
            {
                _gmailInputField.text = _gmailInputField.text.Substring(0, atIndex);
                _gmailInputField.text += "@gmail.com";
            }
            else if (atIndex == 0)
            {
                ErrorGmail();
                return;
            }
            else
            {
                _gmailInputField.text += "@gmail.com";
            }

            string subject = Application.productName;
            if (_dropdown != null)
            {
                subject += " 【" + _dropdown.captionText.text + "】";
            }

            string deviceModel = SystemInfo.deviceModel;

            string categoryValue = string.Empty;
            // Looks up the category whose key equals the dropdown caption; the first match
            // supplies the body's opening text.
            for (int index = 0, len = Category.Length; index < len; index++)
            {
                if (_dropdown != null && Category[index].Key == _dropdown.captionText.text)
                {
                    categoryValue = Category[index].Value;
                    break;
                }
            }

            // An unmatched caption leaves categoryValue empty and the body starts with blank
            // lines.
            string message = categoryValue
            + Environment.NewLine + Environment.NewLine + Caution
            + Environment.NewLine + Environment.NewLine;

            if (_gmailInputField != null)
            {
                message += "Gmail    : " + _gmailInputField.text + Environment.NewLine;
            }

            message += "UserID   : " + SaveData.GenerateId + Environment.NewLine;
            message += "Ver      : " + Application.version + Environment.NewLine;
            message += "OS       : " + SystemInfo.operatingSystem + Environment.NewLine;
            message += "Device   : " + deviceModel + Environment.NewLine;
            message += "Language : " + Application.systemLanguage.ToString() + Environment.NewLine;

            // Subject and body go into a mailto query string, so spaces, line breaks and symbols
            // must be percent-encoded.
            message = Uri.EscapeDataString(message);
            subject = Uri.EscapeDataString(subject);

            // No mail app opens when neither a stored nor a default address exists, though the
            // field has already been rewritten.
            if (string.IsNullOrEmpty(MailAddress))
            {
                return;
            }

            Application.OpenURL("mailto:" + MailAddress + "?subject=" + (string.IsNullOrEmpty(subject) ? string.Empty : subject) + "&body=" + (string.IsNullOrEmpty(message) ? string.Empty : message));
        }

        public virtual void OnValueChangedDropDown(int result)
        {
        }

        /// <summary>入力フィールドの値の変更</summary>
        public virtual void OnValueChangedInputField(string result)
        {
        }

        public void OnValueChengeToggle(int index)
        {
            _nowSelectToggleIndex = index;
        }

        public virtual void SetDropDown()
        {
            SetDropDown(Category);
        }

        protected virtual void SetDropDown(params KeyValuePair<string, string>[] category)
        {
            if (_dropdown == null) { return; }
            // Options are rebuilt from scratch, so running this on every enable does not duplicate
            // entries.
            _dropdown.options.Clear();

            for (int i = 0; i < category.Length; i++)
            {
                _dropdown.options.Add(new Dropdown.OptionData(category[i].Key));
            }

            // _dropDownIndex must lie within the category array. An empty array or an index past
            // its end throws on the caption lookup.
            _dropdown.value = _dropDownIndex;
            _dropdown.captionText.text = category[_dropdown.value].Key;
        }

        /// <summary>ドロップダウンの変更</summary>
        public virtual void ChangeDropDown()
        {
            if (_dropdown == null) { return; }
            // Remembers the selection so the next Initialize restores it.
            _dropDownIndex = _dropdown.value;
        }
    }
}
