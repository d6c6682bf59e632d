using System.ComponentModel;
using System.Drawing.Design;

namespace Ixtario.Classes
{
	// Конвертер и редакторы реквизитов для PropertyGrid, названные только в атрибутах
	// (CommGT1._IDCryptokey, Object._IDLocation, Part._IDDevice)
	public class TypeConverterExtenderProvider : TypeConverter { }

	public class CryptokeyEditor : UITypeEditor { }

	public class LocationEditor : UITypeEditor { }

	public class DeviceObjectEditor : UITypeEditor { }
}
