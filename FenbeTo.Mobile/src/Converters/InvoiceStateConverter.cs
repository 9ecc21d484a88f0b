using System;
using System.Globalization;
using FenbeTo.DTO.Core;
using FenbeTo.Mobile.Views.Common;

namespace FenbeTo.Mobile.Converters
{
    /// <summary>
    /// The status mark of a payment row: paid (or charged to the card) or awaiting payment.
    /// </summary>
    public class InvoiceStateConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is InvoiceState state && (state == InvoiceState.Paid || state == InvoiceState.Charged)
                ? new PaidPayment()
                : new AwaitingPayment();
    }
}
