/*
 * Holds a set of checks, runs them all, and folds their results into one status, one joined
 * message and a list of fixes. Run must be called before Status, Messages, Fixes or
 * FixesAvailable, since these read each check's stored Status and Message.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Viewer.InstallerBootstrapper.Checks {

    public class InstallationCheckList {

        private readonly List<IInstallationCheck> _checks = new List<IInstallationCheck>();

        public IEnumerable<IInstallationCheck> Results => _checks;

        /// <summary>
        /// Matches Name exactly and case-sensitively; returns null when no check has that name.
        /// </summary>
        public IInstallationCheck this[string key]
            => _checks.FirstOrDefault(e => e.Name.Equals(key, StringComparison.Ordinal));

        public InstallationCheckList Add<T>() where T : IInstallationCheck, new() {
            var check = new T();
            // Each check type is created once to read its Name; adding a second check with the
            // same Name throws ArgumentException.
            if (_checks.Exists(e => e.Name.Equals(check.Name, StringComparison.Ordinal)))
                throw new ArgumentException("Check already added " + check.Name);
            _checks.Add(check);
            return this;
        }

        public InstallationCheckList Run() {
            foreach (var check in _checks) check.Run();
            return this;
        }

        public bool TryPerformFixes() {
            var fixesSucceeded = false;
            if (!FixesAvailable)
                return true;

            // The |= runs every fix even after one succeeds, and the result is true if at least
            // one fix succeeded, not only when all do.
            foreach (var fix in Fixes)
                fixesSucceeded |= fix.TryPerformFix();

            return fixesSucceeded;
        }

        /// <summary>
        /// Severity order is Fail, then Fixable, then Warning; an empty list yields Pass.
        /// </summary>
        public CheckStatus Status() {
            var statuses = Results.Select(e => e.Status).ToList();

            if (statuses.Any(e => e == CheckStatus.Fail))
                return CheckStatus.Fail;

            if (statuses.Any(e => e == CheckStatus.Fixable))
                return CheckStatus.Fixable;

            if (statuses.Any(e => e == CheckStatus.Warning))
                return CheckStatus.Warning;

            return CheckStatus.Pass;
        }

        public string Messages()
            => string.Join(", ", Results.Select(r => r.Message).ToArray());

        public IEnumerable<IFixable> Fixes =>
            _checks.Where(e => e.Status == CheckStatus.Fixable).OfType<IFixable>();

        public bool FixesAvailable => Results.Any(e => e.Status == CheckStatus.Fixable);
    }
}
