/*
 * Builds the hover text for a mobile monitored object: the base tooltip, then the operational
 * group with the IMEI or the IMEI alone, then the motion state from the latest recorded speed.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Ixtario.Monitoring
{
	/// <summary>
	/// Дескриптор подвижного объекта радиомониторинга
	/// </summary>
	[Serializable()]
	public class MobileGuardedObjectDescriptor: GuardedObjectDescriptor
	{
		string br;
		/// <summary>
		/// Опергруппа
		/// </summary>
		public string OpergroupName { get { return br; } set { br = value; } }

		/// <summary>
		/// Получить текст всплывающей подсказки
		/// </summary>
		/// <returns>Текст всплывающей подсказки</returns>
		public override string GetToolTipText()
		{
			if (this.GuardedObject == null) return("");
			string tip = base.GetToolTipText();
			if (!string.IsNullOrWhiteSpace(OpergroupName)) tip += separator + "Опергруппа: " + OpergroupName + " [" + this.GuardedObject.IMEI + "]";
			else tip += separator + "IMEI: " + this.GuardedObject.IMEI;
			int speed;
			speed = 0;
			// With no motion records, speed stays 0 and the object is shown as standing.
			if (this.GuardedObject.Motions.Count > 0) speed = this.GuardedObject.Motions.Last().Speed;
			tip += separator + ((speed > 0) ? ("В движении (" + speed + " км/ч)") : "Стоит");

			// Collapses each non-overlapping pair of separators into one, so three in a row become
			// two.
			return(tip.Replace(separator + separator, separator));
		}
	}
}
