/*
 * Fixed names for upload modules: the controller script's file name and the tar file name.
 */
namespace SFAdministrationTool.Web
{
    class UploadedModuleInfo
    {
        // アップロードモジュールのスクリプト名
        public const string ScriptName = "sfum_controller.sh";

        // アップロードモジュールのファイル名（tarファイル）
        public const string UploadedModuleName = "sfum.tar";
    }
}
