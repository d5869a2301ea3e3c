/*
 * Contract for a step that upgrades a loaded scope setting and returns a result code.
 */
namespace ApplicationWaveForm
{
    internal abstract class BaseDeserializeProcess
    {
        internal abstract ScopeSaveSetting DeserializeProcess(ScopeSaveSetting setting, string OptionErrorMessage, ScopePresenter presenter, out AppMngWrapper.AMReturnCodes retval);
    }
}
