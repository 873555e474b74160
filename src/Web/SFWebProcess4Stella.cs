/*
 * Chooses the object that carries out an administration instruction for this device family.
 * CreateProcessClass tests the instruction's runtime type against each known instruction type in
 * turn and returns the matching process object; the first test that passes wins. Anything
 * unmatched gets a plain SFWebProcessBase, whose SingleProc throws an AdminToolException with
 * status NotSupported.
 */
using System;
using Torvidex.Util;
using SFAdministrationTool.Process;
using SFAdministrationTool.Web.Stella;

namespace SFAdministrationTool.Web
{
    public class SFWebProcessBase
    {
        /// <summary>
        /// The base factory returns null; only the subclass maps instructions to process objects.
        /// </summary>
        public virtual SFWebProcessBase CreateProcessClass(ProcessInstruction instruction) { return null; }
        public virtual void SingleProc(Data.ScanFront scanfront, ProcessInstruction instruction) { throw new AdminToolException("not implemented", CurrentStatus.NotSupported, AdminToolException.ERROR_UNKNOWN); }
    }

    class SFWebProcess4Stella : SFWebProcessBase
    {
        public override SFWebProcessBase CreateProcessClass(ProcessInstruction instruction)
        {
            Type type = instruction.GetType();

            SFWebProcessBase webProcessClass = null;

            if (TypeExtension.IsSameOrSub(type, typeof(BatchVerUpInstruction)))
                webProcessClass = new SFWebVerUpProcess4Stella();
            else if (TypeExtension.IsSameOrSub(type, typeof(BatchBackUpAllSettingsInstruction)))
                webProcessClass = new SFWebBackUpProcess4Stella();
            else if (TypeExtension.IsSameOrSub(type, typeof(CheckConnectionInstruction)))
                webProcessClass = new SFCheckConnectionProcess4Stella();
            else if (TypeExtension.IsSameOrSub(type, typeof(GetUserInformationsInstruction)))
                webProcessClass = new SFWebGetUserInformationsProcess4Stella();
            else if (TypeExtension.IsSameOrSub(type, typeof(BatchRestoreAllSettingsInstruction)))
                webProcessClass = new SFWebRestoreProcess4Stella();
            else if (TypeExtension.IsSameOrSub(type, typeof(BatchServerCertificateUpload)))
                webProcessClass = new SFWebServerCertificateUploadProcess4Stella();
            else if (TypeExtension.IsSameOrSub(type, typeof(BatchWebAppCertificateUpload)))
                webProcessClass = new SFWebWebAppCertificateUploadProcess4Stella();
            else
                webProcessClass = new SFWebProcessBase();
            return webProcessClass;
        }
    }
}
