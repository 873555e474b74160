/*
 * Factory that maps a Type value to a new instruction object and passes the path to the classes
 * that take one. Create always uses the 4Stella mapping, in which BatchVerUp yields
 * BatchVerUpInstruction4Stella and CheckConnection and GetUserInformations ignore the path.
 */
using System;
using Torvidex.Util;
namespace SFAdministrationTool.Process
{
    public static class ProcessInstructionCreator
    {
        /// <summary>
        /// Inside this class, Type means this enum and not System.Type, even though System is
        /// imported.
        /// </summary>
        public enum Type
        {
            BackUpUsers,
            BatchBackUpAllSettings,
            BatchBackUpSelectedUsersData,
            BatchBackUpUserData,
            BatchCertificateUpload,
            BatchRestoreAllSettings,
            BatchRestoreUserData,
            BatchServerCertificateUpload,
            BatchVerUp,
            CheckConnection,
            DeleteUsers,
            GetUserInformations,
            ItemExport,
            ItemImport,
            MoveUsers,
            BatchWebAppCertificateUpload
        }

        public static ProcessInstruction Create(Type type, string path)
        {
            return CreateProcessInstruction4Stella(type, path);
        }

        private static ProcessInstruction CreateProcessInstruction4Stella(Type type, string path)
        {
            switch (type)
            {
                case Type.BatchBackUpAllSettings:
                    return new BatchBackUpAllSettingsInstruction(path);

                case Type.BatchVerUp:
                    return new BatchVerUpInstruction4Stella(path);

                case Type.CheckConnection:
                    return new CheckConnectionInstruction();

                case Type.GetUserInformations:
                    return new GetUserInformationsInstruction();

                case Type.BatchRestoreAllSettings:
                    return new BatchRestoreAllSettingsInstruction(path);
                case Type.BatchServerCertificateUpload:
                    return new BatchServerCertificateUpload(path);
                case Type.ItemExport:
                    return new ItemExport(path);
                case Type.ItemImport:
                    return new ItemImport(path);
                case Type.BatchWebAppCertificateUpload:
                    return new BatchWebAppCertificateUpload(path);
                // BackUpUsers, BatchBackUpSelectedUsersData, BatchBackUpUserData,
                // BatchCertificateUpload, BatchRestoreUserData, DeleteUsers and MoveUsers have no
                // case here and throw NotImplementedException.
                default:
                    throw new NotImplementedException();

            }
        }
    }
}
