/*
 * Contract with Open, which reports success as a bool, and Close.
 */
namespace torlaRia.Main
{
    public interface IBuildinXmasCommObject
    {
        void Close();
        bool Open();
    }
}
