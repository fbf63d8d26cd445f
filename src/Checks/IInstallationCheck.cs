/*
 * Defines the check contract: Run sets Status and Message and returns the status, and checks that
 * can repair a Fixable result also implement IFixable.
 */
namespace Viewer.InstallerBootstrapper.Checks {
    public enum CheckStatus {
        Pass,
        Warning,
        Fixable,
        Fail
    }

    public interface IInstallationCheck {

        string Name { get; }
        string Description { get; }
        string Message { get; }
        CheckStatus Status { get; }
        CheckStatus Run();
    }

    public interface IFixable {
        bool TryPerformFix();
    }
}
