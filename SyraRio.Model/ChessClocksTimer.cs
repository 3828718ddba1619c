using System;
using System.Threading;
using System.Timers;
using SyraRio.Common;

namespace SyraRio.Model
{
	/// <summary>
	/// Таймер для ведения времени используемого игроками для совершения своих ходов в шахматной игре.
	/// 
	/// Для чего используется класс Timer а не Stopwatch:
	/// http://www.thinkage.ca/english/gcos/expl/c/lib/timer.html
	/// Вывод:
	///     Если необходимо регулярно 'тикать' при событии из параллельного потока,
	/// то нужно использовать класс System.Timers.Timer.
	/// Потоки таймера выбираются из пула потоков, при этом потоки в пуле
	/// повторно используются.
	/// System.Threading.Timer использует память более эффективно, но напрямую не
	/// интегрируется с сервером очереди событий.
	/// Пример использования в связке с Stopwatch:
	/// http://www.switchonthecode.com/tutorials/csharp-tutorial-simple-threaded-continuous-timer-class
	///     В нашем случае подходит System.Timers.Timer т.к.
	/// отсчет идет с опережением а важной является непрерывность счета.
	/// </summary>
	class ChessClocksTimer
	{

		#region Fields

		private PlayerClock whiteClock;
		private PlayerClock blackClock;
		private bool isTicking;

		#endregion

		#region Constructor

		/// <summary>
		/// The timer starts not ticking, so SetMoveOf has no effect until Start is called.
		/// </summary>
		public ChessClocksTimer()
		{
			isTicking = false;
			whiteClock = new PlayerClock();
			blackClock = new PlayerClock();
			Reset();
		}

		#endregion

		#region Properties

		public TimeSpan TotalElapsed
		{
			get
			{
				return this.whiteClock.TimeElapsed + this.blackClock.TimeElapsed;
			}
		}

		#endregion


		/// <summary>
		/// Возвращает время, затраченное указанным игроком.
		/// </summary>
		/// <param name="player"></param>
		/// <returns></returns>
		public TimeSpan TotalOfPlayer(PieceColor player)
		{
			// Any colour other than Black returns White's time.
			TimeSpan time = whiteClock.TimeElapsed;
			if (player == PieceColor.Black)
				time = blackClock.TimeElapsed;
			return time;
		}//func TotalOfPlayer


		#region Public interface

		/// <summary>
		/// Запустить таймер
		/// </summary>
		/// <param name="moveOf"></param>
		public void Start(PieceColor moveOf)
		{
			isTicking = true;
			SetMoveOf(moveOf);
		}

		/// <summary>
		/// Устанавливает цвет игрока делающего ход (из-за чего идут часы)
		/// </summary>
		/// <param name="moveOf"></param>
		public void SetMoveOf(PieceColor moveOf)
		{
			// While stopped, the requested side is not remembered, so Start must be given the side
			// to move again.
			if (isTicking)
			{
				// A colour matching neither case leaves both clocks as they were.
				switch (moveOf)
				{
					case PieceColor.White:
						whiteClock.Start();
						blackClock.Stop();
						break;

					case PieceColor.Black:
						whiteClock.Stop();
						blackClock.Start();
						break;
				}
			}
		}//func SetMoveOf

		/// <summary>
		/// Остановить таймер
		/// </summary>
		public void Stop()
		{
			// Cleared first, so a later SetMoveOf cannot restart a clock.
			isTicking = false;

            whiteClock.Stop();
            blackClock.Stop();
		}

		/// <summary>
		/// Сбрасывает часы (но не останавливает их).
		/// </summary>
		public void Reset()
		{
			// Only the clocks are reset; isTicking is left as it is.
			whiteClock.Reset();
			blackClock.Reset();
		}//func Reset

		/// <summary>
		/// Возвращает часам состояние и установки которые они имели
		/// в момент последнего запуска.
		/// </summary>
		public void Revert()
		{
			whiteClock.Revert();
			blackClock.Revert();
			// After Revert the timer is not ticking, and SetMoveOf is ignored until Start.
			isTicking = false;
		}//func Revert


		#endregion
	}//class
}
