#pragma warning disable
namespace Brarovo.Front.Api.ElavonPaymentPlugin
{
    using System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Nerdbank.GitVersioning.Tasks", "3.9.50.28654")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal static partial class ThisAssembly {
        
        /// <summary>
        /// The version of the assembly in X.Y.Z.B format where X.Y.Z is the SemVer N.N.N version and B is the build number, zero padded to 5 digits, which is typically meaningless and useful only for debugging.
        /// </summary>
        internal const string AssemblyVersion = "1.0.31.48887";
        
        /// <summary>
        /// A byte for byte identical artifact as the assembly version, but with a prerelease tag if this is not a final release build.
        /// </summary>
        internal const string AssemblyFileVersion = "1.0.31.48887";
        
        /// <summary>
        /// The version of the assembly with more information about how it was built, suitable for informational displays.
        /// </summary>
        /// <example>
        /// 1.2.3-beta.1+gitcommitish
        /// </example>
        internal const string AssemblyInformationalVersion = "1.0.31+bef75b59b9";
        
        internal const string AssemblyConfiguration = "Release";
        
        internal const string GitCommitId = "bef75b59b9826b7dbb9a2398fb2d1f96d643fdcc";
        
        /// <summary>
        /// The date of the HEAD commit in the git repo.
        /// </summary>
        internal static readonly System.DateTime GitCommitDate = new System.DateTime(639216976480000000, System.DateTimeKind.Utc);
        
        /// <summary>
        /// The name of the entry assembly.
        /// </summary>
        internal const string AssemblyName = "Brarovo.Front.Api.ElavonPaymentPlugin";
        
        internal const string AssemblyTitle = "Brarovo.Front.Api.ElavonPaymentPlugin";
        
        internal const bool IsPublicRelease = true;
        
        internal const bool IsPrerelease = false;
        
        /// <summary>
        /// Gets the root namespace of the project.
        /// </summary>
        internal const string RootNamespace = "Brarovo.Front.Api.ElavonPaymentPlugin";
        
        /// <summary>
        /// The date the HEAD commit was originally authored in the git repo.
        /// Unlike the <see cref="GitCommitDate"/>, if the HEAD commit were recreated by a rebase operation
        /// the value of this field would reflect the time of the original authorship from the previous version of that commit.
        /// </summary>
        internal static readonly System.DateTime GitCommitAuthorDate = new System.DateTime(639216976480000000, System.DateTimeKind.Utc);
    }
}
#pragma warning restore
