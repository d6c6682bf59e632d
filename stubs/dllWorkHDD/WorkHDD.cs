// Заглушка: замена внешней библиотеки dllWorkHDD (работа с носителем прибора). Программа только
// создаёт объект (MetaDataProgramm.wpHdd) и ни одного его члена не вызывает.
namespace dllWorkHDD
{
    public class WorkHDD
    {
    }
}
