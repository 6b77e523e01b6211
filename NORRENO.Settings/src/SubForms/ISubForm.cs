/*
 * Declares what a settings sub-form must provide: a form to show, its caption text, device read
 * and write calls that return a bool and take the device version, and save and load for two option
 * formats.
 */
using NORRENO.Base;
using NORRENO.Base.File;
using NORRENO.UI.Share;
using System.Windows.Forms;

namespace NORRENO.Settings.SubForms
{
    public interface ISubForm
    {
        Form View { get; }

        string Text { get; }

        bool ReadFromDevice(ConnectionManager con, FtuFieldInfo deviceVersion);

        bool WriteToDevice(ConnectionManager con, FtuFieldInfo deviceVersion);

        /// <summary>
        /// Save and load each come in two overloads, picked by whether the option is the version 2
        /// or version 3 type.
        /// </summary>
        void SaveToOption(LoadSaveSettingsVersion2.Options option);

        void LoadFromOption(LoadSaveSettingsVersion2.Options option);

        void SaveToOption(LoadSaveSettingsVersion3.Options option);

        void LoadFromOption(LoadSaveSettingsVersion3.Options option);
    }
}
