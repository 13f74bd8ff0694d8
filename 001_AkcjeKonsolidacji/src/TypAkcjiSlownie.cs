/*
 * Wraps one ActionType value so it can be shown as text. Kind returns the wrapped value.
 * DataSource builds a fresh set of wrappers, one per enum member. ToString maps the wrapped value
 * to a fixed label and falls back to an empty string.
 */
namespace AkcjeKonsolidacji
{
    public class TypAkcjiSlownie
    {
        /// <summary>
        /// Set once in the constructor, so an instance's kind never changes.
        /// </summary>
        private readonly ActionType _typAkcji;

        public ActionType Kind
        {
            get { return _typAkcji; }
        }

        /// <summary>
        /// Each read allocates a new array and new instances. It lists all eight members once each,
        /// in an order that differs from the enum's declaration order.
        /// </summary>
        public static TypAkcjiSlownie[] DataSource
        {
            get
            {
                return new[]
                           {
                               new TypAkcjiSlownie(ActionType.PobierzDaneDoSkoroszytu),
                               new TypAkcjiSlownie(ActionType.PrzeliczanieIteracyjne),
                               new TypAkcjiSlownie(ActionType.PrzeliczKostkiXelfinowe),
                               new TypAkcjiSlownie(ActionType.PrzeliczSkoroszyt),
                               new TypAkcjiSlownie(ActionType.PublikacjaSkoroszytu),
                               new TypAkcjiSlownie(ActionType.UruchomianieProcesowETL),
                               new TypAkcjiSlownie(ActionType.CloseWorkbook),
                               new TypAkcjiSlownie(ActionType.ZapiszDaneDoSkoroszytu),
                           };
            }
        }

        /// <summary>
        /// Any ActionType is accepted, including an integer cast outside the named members.
        /// </summary>
        public TypAkcjiSlownie(ActionType typAkcji)
        {
            _typAkcji = typAkcji;
        }

        public override string ToString()
        {
            switch (_typAkcji)
            {
                case ActionType.PobierzDaneDoSkoroszytu:
                    return "Pobierz dane do skoroszytu";
                case ActionType.PrzeliczanieIteracyjne:
                    return "Przeliczanie iteracyjne";
                case ActionType.PrzeliczKostkiXelfinowe:
                    return "Aktualizuj kostki";
                case ActionType.PrzeliczSkoroszyt:
                    return "Przelicz skoroszyt";
                case ActionType.PublikacjaSkoroszytu:
                    return "Publikacja skoroszytu";
                case ActionType.UruchomianieProcesowETL:
                    return "Uruchom proces ETL";
                case ActionType.CloseWorkbook:
                    return "Zamknij skoroszyt";
                case ActionType.ZapiszDaneDoSkoroszytu:
                    return "Zapisz dane ze skoroszytu";
                // Reached only for unnamed values such as (ActionType)8, which yield an empty
                // label.
                default:
                    return "";
            }
        }
    }
}
