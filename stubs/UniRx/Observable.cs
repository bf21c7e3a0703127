/*
 * Stand-in for the UniRx plug-in (not served on NuGet): Observable.Timer, Subscribe(Action<T>) and AddTo(Component).
 * A timer fires once, on the engine's loop, through a hidden MonoBehaviour's coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

namespace UniRx
{
	public static class Observable
	{
		public static IObservable<long> Timer(TimeSpan dueTime) => new TimerObservable(dueTime);

		class TimerObservable : IObservable<long>
		{
			readonly TimeSpan dueTime;
			public TimerObservable(TimeSpan dueTime) { this.dueTime = dueTime; }

			public IDisposable Subscribe(IObserver<long> observer)
			{
				MainThreadDispatcher.Instance.StartCoroutine(Fire(observer));
				// Disposing only clears the callback while the coroutine still runs out, whereas
				// UniRx cancels the timer.
				return observer as IDisposable;
			}

			IEnumerator Fire(IObserver<long> observer)
			{
				yield return new WaitForSeconds((float)dueTime.TotalSeconds);
				observer.OnNext(0);
				observer.OnCompleted();
			}
		}
	}

	public static class ObservableExtensions
	{
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) => source.Subscribe(new ActionObserver<T>(onNext));
	}

	public static class DisposableExtensions
	{
		// Disposes the subscription once the component's object is destroyed.
		public static T AddTo<T>(this T disposable, Component component) where T : IDisposable
		{
			MainThreadDispatcher.Instance.StartCoroutine(DisposeOnDestroy(disposable, component));
			return disposable;
		}

		/// <summary>
		/// Checks once a frame, so disposal comes up to a frame after destruction, unlike UniRx,
		/// which disposes in OnDestroy.
		/// </summary>
		static IEnumerator DisposeOnDestroy(IDisposable disposable, Component component)
		{
			while (null != component) yield return null;
			disposable.Dispose();
		}
	}

	class ActionObserver<T> : IObserver<T>, IDisposable
	{
		Action<T> onNext;
		public ActionObserver(Action<T> onNext) { this.onNext = onNext; }
		public void OnNext(T value) => onNext?.Invoke(value);
		public void OnError(Exception error) => throw error;
		public void OnCompleted() { }
		public void Dispose() => onNext = null;
	}

	class MainThreadDispatcher : MonoBehaviour
	{
		static MainThreadDispatcher instance;

		public static MainThreadDispatcher Instance {
			get {
				if (null == instance) instance = new GameObject("MainThreadDispatcher").AddComponent<MainThreadDispatcher>();
				return instance;
			}
		}
	}
}
