/*
 * Helpers over sequences: generators that repeat an accumulator step while a condition holds,
 * searches, tree walks, a majority vote over bools, array copying and a run-grouping iterator. The
 * generators and tree walks are lazy iterators, so nothing runs until the result is enumerated,
 * while GenerateResult, IndexOf, Do and Mode run at once. SelectManyFromMany hands its work to a
 * private class that is its own enumerator. That class keeps the open run, the result set being
 * served and the source position in fields shared across MoveNext calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace com.peldenia.PC.Util.IEnumerable
{
	public static class EnumerableExtension
	{
		/// <summary>
		/// Applies accumulateFunction until executeCondition fails, then projects once; seed 1,
		/// condition x &lt; 10 and step x * 2 end at 16, and resultSelector gets 16. A condition
		/// false at the start projects the seed unchanged.
		/// </summary>
		public static TResult GenerateResult<TAccumulate, TResult>( TAccumulate seed, Func<TAccumulate, bool> executeCondition, Func<TAccumulate, TAccumulate> accumulateFunction, Func<TAccumulate, TResult> resultSelector )
		{
			while ( executeCondition( seed ) )
			{
				seed = accumulateFunction( seed );
			}

			return resultSelector( seed );
		}

		/// <summary>
		/// Projects each state before advancing it, so seed 0, condition x &lt; 3 and step x + 1
		/// yield the projections of 0, 1 and 2. The selector comes before the step here, unlike in
		/// GenerateResult.
		/// </summary>
		public static IEnumerable<TResult> GenerateEnumerable<TAccumulate, TResult>( TAccumulate seed, Func<TAccumulate, bool> executeCondition, Func<TAccumulate, TResult> resultSelector, Func<TAccumulate, TAccumulate> accumulateFunction )
		{
			while ( executeCondition( seed ) )
			{
				yield return resultSelector( seed );
				seed = accumulateFunction( seed );
			}
		}

		/// <summary>
		/// Same loop, but each state's sequence is yielded element by element before the state
		/// advances.
		/// </summary>
		public static IEnumerable<TResult> GenerateEnumerable<TAccumulate, TResult>( TAccumulate seed, Func<TAccumulate, bool> executeCondition, Func<TAccumulate, IEnumerable<TResult>> resultSelector, Func<TAccumulate, TAccumulate> accumulateFunction )
		{
			while ( executeCondition( seed ) )
			{
				foreach ( TResult result in resultSelector( seed ) )
				{
					yield return result;
				}

				seed = accumulateFunction( seed );
			}
		}

		public static int IndexOf<T>( this IEnumerable<T> source, T item )
		{
			return source.IndexOf( item, EqualityComparer<T>.Default );
		}

		/// <summary>
		/// The list's own IndexOf is used only with the default comparer instance, since it applies
		/// its own equality and not a given comparer; otherwise a linear scan returns the first
		/// match or -1.
		/// </summary>
		public static int IndexOf<T>( this IEnumerable<T> source, T item, IEqualityComparer<T> comparer )
		{
			IList<T> list = source as IList<T>;

			if ( list != null && comparer == EqualityComparer<T>.Default ) return list.IndexOf( item );

			int index = 0;

			foreach ( T test in source )
			{
				if ( comparer.Equals( test, item ) ) return index;
				index++;
			}

			return -1;
		}

		/// <summary>
		/// Runs eagerly over the whole sequence, unlike a lazy Select.
		/// </summary>
		public static void Do<T>( this IEnumerable<T> sequence, Action<T> work )
		{
			foreach ( T item in sequence ) work( item );
		}

		public static IEnumerable<T> RemoveDefaults<T>( this IEnumerable<T> sequence )
		{
			// Only default(T) is dropped; repeated values stay.
			return sequence.Where( item => !EqualityComparer<T>.Default.Equals( item, default(T) ) );
		}

		/// <summary>
		/// Reads its own output as the queue. A nested call yields the same order again, each node
		/// it yields gets its children appended, and the walk ends once the node being expanded is
		/// the last item yielded. Tree A with children B and C, where B has child D, yields A, B,
		/// C, D and stops on D. Relies on Equals telling nodes apart, and head must not be null.
		/// </summary>
		public static IEnumerable<T> AsBreadthFirstEnumerable<T>( this T head, Func<T, IEnumerable<T>> childrenFunc )
		{
			yield return head;

			T last = head;

			foreach ( T node in head.AsBreadthFirstEnumerable( childrenFunc ) )
			{
				foreach ( T child in childrenFunc( node ) )
				{
					yield return child;
					last = child;
				}

				if ( last.Equals( node ) ) yield break;
			}
		}

		/// <summary>
		/// Pre-order walk: each node comes before its subtrees, and recursion depth follows tree
		/// depth.
		/// </summary>
		public static IEnumerable<T> AsDepthFirstEnumerable<T>( this T head, Func<T, IEnumerable<T>> childrenFunc )
		{
			yield return head;

			foreach ( T node in childrenFunc( head ) )
			{
				foreach ( T item in node.AsDepthFirstEnumerable( childrenFunc ) )
				{
					yield return item;
				}
			}
		}

		/// <summary>
		/// An empty sequence returns default(T) without calling the delegate, so a delegate such as
		/// Max never sees it; a non-empty sequence is enumerated once by Any and again by the
		/// delegate.
		/// </summary>
		public static T SelectionOrDefault<T>( this IEnumerable<T> sequence, Func<IEnumerable<T>, T> selectionDelegate ) where T : struct, IComparable
		{
			if ( sequence.Any() == false ) return default( T );

			return selectionDelegate( sequence );
		}

		// This method first checks T[], List<T>, Queue<T>, Stack<T> before just calling ToArray.
		public static T[] ToArray<T>( this IList<T> list )
		{
			// An array is copied too, so changing the result leaves the source alone.
			if ( list is T[] ) return (T[])( (T[])list ).Clone();
			if ( list is List<T> ) return ( (List<T>)list ).ToArray();
			if ( list is Queue<T> ) return ( (Queue<T>)list ).ToArray();
			if ( list is Stack<T> ) return ( (Stack<T>)list ).ToArray();

			// Any other list is copied element by element through LINQ.
			return Enumerable.ToArray( list );
		}

		public static bool Mode( this IEnumerable<bool> source )
		{
			int mFalse = 0, mTrue = 0;

			foreach ( bool value in source )
			{
				if ( value ) mTrue++;
				else mFalse++;
			}

			// Ties go to true, so an empty source also returns true.
			return ( mTrue >= mFalse ) ? true : false;
		}

		/// <summary>
		///  Contains one IEnumerable of intermediate values to many result sets.
		/// </summary>
		/// <typeparam name="TSource">The source collection type.</typeparam>
		/// <typeparam name="TIntermediate">The intermediate type.</typeparam>
		/// <typeparam name="TResult">The final result type.</typeparam>
		/// <param name="source">The source collection.</param>
		/// <param name="intermediateSelector">The intermediate selector</param>
		/// <param name="resultSelector">The result selector.</param>
		/// <returns>The result sets.</returns>
		public static IEnumerable<TResult> SelectManyFromMany<TSource, TIntermediate, TResult>(
			this IEnumerable<TSource> source,
			Func<TSource, TIntermediate, TIntermediate> intermediateSelector,
			Func<TSource, TIntermediate, IEnumerable<TResult>> resultSelector )
		{
			// The constructor resets at once, so the source enumerator is fetched at call time and
			// not on first enumeration.
			return new SelectManyFromManyIterator<TSource, TIntermediate, TResult>( source, intermediateSelector, resultSelector );
		}

		/// <summary>
		///  An enumerator which contain one IEnumerable of intermediate values to many result sets.
		/// </summary>
		private class SelectManyFromManyIterator<TSource, TIntermediate, TResult> : IEnumerable<TResult>, IEnumerator<TResult>
		{
			private IEnumerable<TSource> _sourceCollection;
			private Func<TSource, TIntermediate, TIntermediate> _intermediateSelector;
			private Func<TSource, TIntermediate, IEnumerable<TResult>> _resultSelector;
			private IEnumerator<TSource> _sourceEnumerator;
			/// <summary>
			/// The open run's accumulated value; default means no run is open.
			/// </summary>
			private TIntermediate _intermediate;
			private TResult _currentValue;
			/// <summary>
			/// Enumerator over the last closed run's results, drained before more source is read.
			/// </summary>
			private IEnumerator<TResult> _resultSet;
			/// <summary>
			/// Most recent source element, kept so a run still open when the source ends can be
			/// closed.
			/// </summary>
			private TSource _lastSource;

			public SelectManyFromManyIterator( IEnumerable<TSource> sourceCollection,
				Func<TSource, TIntermediate, TIntermediate> intermediateSelector,
				Func<TSource, TIntermediate, IEnumerable<TResult>> resultSelector )
			{
				_sourceCollection = sourceCollection;
				_intermediateSelector = intermediateSelector;
				_resultSelector = resultSelector;

				Reset();
			}

			public TResult Current
			{
				get { return _currentValue; }
			}

			public void Dispose()
			{
			}

			object IEnumerator.Current
			{
				get { return _currentValue; }
			}

			public bool MoveNext()
			{
				// Serves the current result set first and reads the source only once it is
				// drained.
				if ( ( _resultSet == null ) || ( _resultSet.MoveNext() == false ) )
				{
					while ( _sourceEnumerator.MoveNext() )
					{
						_lastSource = _sourceEnumerator.Current;
						TIntermediate nextResult = _intermediateSelector( _sourceEnumerator.Current, _intermediate );

						// Both null and default from the selector close the run. A run whose
						// accumulated value is default counts as no run.
						if ( nextResult != null && nextResult.Equals( default( TIntermediate ) ) == false )
						{
							_intermediate = nextResult;
						}
						else
						{
							// Example with a sum that returns 0 on element 0: source 2, 3, 0, 4
							// grows the run to 5, element 0 closes it with resultSelector(0, 5),
							// and 4 opens a new run that is served at the end.
							bool served = ServeCollection( _sourceEnumerator.Current );

							// ServeCollection has already cleared the run, so the closing element
							// is applied to default and may start the next run.
							_intermediate = _intermediateSelector( _sourceEnumerator.Current, _intermediate );

							// An empty result set serves nothing, and the source is read on.
							if ( served ) return true;
						}
					}

					// A run still open when the source ends is served as the last result set, closed
					// by the last element read, as the ended source has no next one.
					if ( ( _intermediate != null ) && ( _intermediate.Equals( default( TIntermediate ) ) == false ) )
					{
						return ServeCollection( _lastSource );
					}
					else
					{
						return false;
					}
				}
				else
				{
					_currentValue = _resultSet.Current;

					return true;
				}
			}

			/// <summary>
			/// Returns false when the run's result set is empty.
			/// </summary>
			private bool ServeCollection( TSource closing )
			{
				// Builds the results from the closing element and the accumulated run, then clears
				// the run.
				_resultSet = _resultSelector( closing, _intermediate ).GetEnumerator();
				_intermediate = default( TIntermediate );
				if ( _resultSet.MoveNext() == false ) return false;
				_currentValue = _resultSet.Current;
				return true;
			}

			public void Reset()
			{
				// A new source enumerator makes the source read again from its start.
				_sourceEnumerator = _sourceCollection.GetEnumerator();
				_intermediate = default( TIntermediate );
				_currentValue = default( TResult );
				_resultSet = null;
			}

			public IEnumerator<TResult> GetEnumerator()
			{
				// Returns itself, so a second enumeration restarts and shares the state of the
				// first.
				Reset();

				return this;
			}

			IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				Reset();

				return this;
			}
		}
	}
}
