/*
 * Declares error display for Xamarin.Forms views and asynchronous string validators that expose a
 * settable message.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Validators.Contracts
{
    public interface IErrorStyle
    {
        void ShowError(View view, string message);

        void RemoveError(View view);
    }

    public interface IValidator
    {
        string Message { get; set; }

        Task<bool> Check(string value);
    }
}
