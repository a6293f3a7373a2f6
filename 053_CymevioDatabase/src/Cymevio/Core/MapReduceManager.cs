/*
 * Runs the map function once per input, each as its own task, then runs the reduce function on the
 * partial results once every map task has finished. The finished result comes back as a Task. One
 * cancellation source is created with the instance, and its token is handed to every map task this
 * instance starts. Cancel sets it, and map code can poll it through ThrowIfCancellationRequested.
 * The overload without a provider wraps its map function in a lambda that ignores the provider,
 * then forwards to the main overload with a null provider.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;


namespace Cymevio.Core
{
	public class MapReduceManager
    {
		private System.Threading.CancellationToken cancellationToken;
		/// <summary>
		/// The source is never replaced. After Cancel, every later Start on this instance hands its
		/// map tasks an already-cancelled token.
		/// </summary>
		private readonly CancellationTokenSource TokenSource = new CancellationTokenSource();


        public MapReduceManager()
        {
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
		
		public Task<TResult> Start<TInput, TPartialResult, TResult,TProvider,TReporter, TSearchData>(
			
			Func<TInput,TProvider, TReporter, TSearchData, TPartialResult> map,
			Func<TPartialResult[], TResult> reduce, TProvider provider, TReporter reporter,TSearchData sdata, params TInput[] inputs)
        {
            // With no inputs, the task array is empty, and ContinueWhenAll rejects an empty array
            // with an ArgumentException.
            var mapTasks = CreateMapTasks(map, provider, reporter,sdata, inputs);
            return CreateReduceTask(reduce, provider, reporter, mapTasks);
        }

        // The same for map steps that take no provider.
        public Task<TResult> Start<TInput, TPartialResult, TResult, TReporter, TSearchData>(
            Func<TInput, TReporter, TSearchData, TPartialResult> map,
            Func<TPartialResult[], TResult> reduce, TReporter reporter, TSearchData sdata, params TInput[] inputs)
        {
            // The map function is wrapped as (input, provider, rep, sd) => map(input, rep, sd).
            // The reduce function, reporter, search data and inputs pass through unchanged.
            return Start<TInput, TPartialResult, TResult, object, TReporter, TSearchData>(
                (input, provider, rep, sd) => map(input, rep, sd), reduce, null, reporter, sdata, inputs);
        }

        private Task<TResult> CreateReduceTask<TPartialResult, TResult,TProvider,TReporter>(Func<TPartialResult[], TResult> reduce,TProvider provider, TReporter reporter, Task<TPartialResult>[] mapTasks)
        {
            // ContinueWhenAll fires once every map task has ended, whether it completed, faulted
            // or was cancelled.
            return Task.Factory.ContinueWhenAll(mapTasks, (tasks) =>
            {
                return PerformReduce(reduce, provider,reporter, tasks);
            });
        }

        private static TResult PerformReduce<TPartialResult, TResult,TProvider,TReporter>(Func<TPartialResult[], TResult> reduce, TProvider provider, TReporter reporter, Task<TPartialResult>[] tasks)
        {
            // Select keeps array order, so partial result i belongs to inputs[i]. Reading Result
            // on a faulted or cancelled map task throws an AggregateException, which faults the
            // reduce task.
            var partialResults = tasks.Select(task => task.Result);

            return reduce(partialResults.ToArray());
        }

        private Task<TPartialResult>[] CreateMapTasks<TInput, TPartialResult, TProvider, TReporter, TSearchData>(
			Func<TInput,TProvider,TReporter, TSearchData, TPartialResult> map, TProvider provider, TReporter reporter,TSearchData sdata, TInput[] inputs)
        {
            var mapTasks = new Task<TPartialResult>[inputs.Length];

            for (var i = 0; i < inputs.Length; i++)
            {
                // A for loop shares one i across all iterations, so each lambda must capture its
                // own copy of the input rather than read inputs[i] later.
                var input = inputs[i];

				// The token only stops a map task from starting if cancellation has already been
				// requested. A map function that is already running must check for cancellation
				// itself.
				mapTasks[i] = Task.Factory.StartNew(
					() => map(input,provider, reporter, sdata),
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
