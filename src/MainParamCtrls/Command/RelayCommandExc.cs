/*
 * Builds a RelayCommand from a parameterless action, a task-returning function or a parameter
 * action. Each is wrapped into the Action<object> that Execute invokes, with no predicate, so
 * CanExecute returns true.
 */
using System;
using System.Threading.Tasks;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Command
{
    public class RelayCommandExc: RelayCommand
    {
        private readonly Action excute;
        private readonly Func<Task> excuteTask;

        public RelayCommandExc(Action excute): base((obj) =>
        {
            excute();
        }) {
            this.excute = excute;
        }

        public RelayCommandExc(Func<Task> excute) : base(async (obj) =>
        {
            await excute();
        })
        {
            this.excuteTask = excute;
        }

        public RelayCommandExc(Action<object> excute) : base(excute)
        {
            
        }
    }
}
