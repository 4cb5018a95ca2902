/*
 * Declares the callback signatures for the update business layer: prompts whose return value
 * carries the user's answer, progress and log reporting, and hooks for file validation and client
 * config reading.
 */
namespace BRIRITOR.ClientUpdate.Bll
{
    using BRIRITOR.ClientUpdate.Bll.FileDownload;
    using BRIRITOR.ClientUpdate.Bll.FileUpdate;
    using BRIRITOR.ClientUpdate.IBLL;
    using BRIRITOR.ClientUpdate.Model;
    using System.Collections.Generic;

    public delegate bool AssemblyUpgradeHintEventHandle(string msg, bool isShowDialog);

    public delegate SelectedModes AssemblyUpgradeSelectedEventHandle(List<Model.MUpgradeEdition> sender);

    public delegate void CodeUpgradeEventHandle(List<MUpgradeHint> sender);

    internal delegate void FileValidateEventHandle(FileEventArgs e);

    public delegate void LogTextEventHandle(string msg);

    public delegate void ProgressValueEventHandle(float myValue, BlockTypes myType);

    internal delegate void ReadClientConfigEventHandle(IBizConfig sender);

    /// <summary>
    /// The model goes by ref, so a handler can replace the caller's MSelfUpgrade instance itself,
    /// not just its fields.
    /// </summary>
    internal delegate void UpdateSelfUpgradeModel(Model.MUpgradeInfo myUpgradeInfo, ref MSelfUpgrade model, FileFlowManage owner);

    public delegate EditionTypes UpgradeEditionEventHandle(EditionTypes myType);

    public delegate bool UpgradeHintEventHandle();
}
