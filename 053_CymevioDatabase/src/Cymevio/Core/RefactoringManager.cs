/*
 * Fans inputs out to parallel map tasks and reduces their partial results, in input order, once
 * all of them have ended. The reporter and search data are passed to every map call. A single
 * cancellation source belongs to the instance, and its token goes to each map task. Cancel sets
 * that token, and map code can check it through ThrowIfCancellationRequested.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Cymevio.Core
{
    public class RefactoringManager
    {
        private System.Threading.CancellationToken cancellationToken;
        private readonly CancellationTokenSource TokenSource = new CancellationTokenSource();
        



        public RefactoringManager()
        {
            // The token is taken from the source once, so Cancel on the source is seen by every
            // task that holds this token.
            this.cancellationToken = TokenSource.Token;
        }

        public void Cancel()
        {
            TokenSource.Cancel();
        }

        public void ThrowIfCancellationRequested()
        {
            cancellationToken.ThrowIfCancellationRequested();
        }


        public Task<TResult> Start<TInput, TPartialResult, TResult,TReporter, TSearchData>(

            Func<TInput, TReporter, TSearchData, TPartialResult> map,
            Func<TPartialResult[], TResult> reduce, TReporter reporter, TSearchData sdata, params TInput[] inputs)
        {
            var mapTasks = CreateMapTasks(map, reporter, sdata, inputs);
            return CreateReduceTask(reduce, reporter, mapTasks);
        }

        private Task<TResult> CreateReduceTask<TPartialResult, TResult,TReporter>(Func<TPartialResult[], TResult> reduce, TReporter reporter, Task<TPartialResult>[] mapTasks)
        {
            // The continuation runs after every map task ends in any state. With an empty inputs
            // array, ContinueWhenAll throws an ArgumentException.
            return Task.Factory.ContinueWhenAll(mapTasks, (tasks) =>
            {
                return PerformReduce(reduce, reporter, tasks);
            });
        }

        private static TResult PerformReduce<TPartialResult, TResult,TReporter>(Func<TPartialResult[], TResult> reduce,TReporter reporter, Task<TPartialResult>[] tasks)
        {
            // Order follows the task array, which follows the inputs. If a map task failed or was
            // cancelled, reading its Result throws and faults the reduce task.
            var partialResults = tasks.Select(task => task.Result);

            return reduce(partialResults.ToArray());
        }

        private Task<TPartialResult>[] CreateMapTasks<TInput, TPartialResult, TReporter, TSearchData>(
            Func<TInput, TReporter, TSearchData, TPartialResult> map, TReporter reporter, TSearchData sdata, TInput[] inputs)
        {
            var mapTasks = new Task<TPartialResult>[inputs.Length];

            for (var i = 0; i < inputs.Length; i++)
            {
                // A local copy is needed because the closure would otherwise read the shared loop
                // variable after it has moved on.
                var input = inputs[i];

                // If the token is already cancelled, the task never runs map and ends in the
                // cancelled state.
                mapTasks[i] = Task.Factory.StartNew(
                    () => map(input,reporter, sdata),
                    cancellationToken
                    );
            }

            return mapTasks;
        }







        public event SearchEventHandler OnSearchEvent;
        public event SearchResultEventHandler OnSearchResultEvent;

    
    
        public delegate void SearchEventHandler(object source, int step, string msg);
        public delegate void SearchResultEventHandler(object source, object result, Exception exp);
        
    }
}
