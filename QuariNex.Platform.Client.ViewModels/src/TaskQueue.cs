/*
 * Runs queued functions one at a time, in arrival order, on thread-pool tasks. StartNew enqueues
 * the pair and then tries to take the instance's monitor. The thread that gets it drains the queue
 * and waits for each continuation before starting the next function, while callers that find the
 * monitor taken leave their work to that thread.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace QuariNex.Platform.Client.ViewModels
{
	internal class TaskQueue<T>
	{
		private readonly ConcurrentQueue<KeyValuePair<Func<T>, Action<Task<T>>>>
			_operations = new ConcurrentQueue<KeyValuePair<Func<T>, Action<Task<T>>>>();

		public void StartNew(Func<T> action, Action<Task<T>> continueAction)
		{
			Task.Factory.StartNew(() =>
			{
				Enqueue(action, continueAction);
				while (_operations.Count != 0 && Monitor.TryEnter(this))
				{
					try
					{
						while (_operations.Count != 0)
						{
							var current = Dequeue();
							// The continuation runs whether the function returned or threw.
							Task.Factory.StartNew(current.Key).ContinueWith(current.Value).Wait();
						}
					}
					finally
					{
						Monitor.Exit(this);
					}
				}
			});}

		private KeyValuePair<Func<T>, Action<Task<T>>> Dequeue()
		{
			var operation = default(KeyValuePair<Func<T>, Action<Task<T>>>);
			_operations.TryDequeue(out operation);
			return operation;
		}

		private void Enqueue(Func<T> action, Action<Task<T>> continueAction)
		{
			_operations.Enqueue(new KeyValuePair<Func<T>, Action<Task<T>>>(action, continueAction));}
	}
}
