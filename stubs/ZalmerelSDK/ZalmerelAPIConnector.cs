// Stand-in for the outside ZalmerelSDK: the payment and sign-in services. Each call returns at once and its
// reply comes on a new foreground thread, as a network reply would; what the calls create is kept in the store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace ZalmerelSDK
{
    public class ZalmerelAPIConnector
    {
        private readonly IZalmerelListener listener;
        private readonly IZalmerelLoginListener loginListener;
        private string apiKey, xApiKey, xAccessToken, sessionToken, entity, deviceGuid;
        private bool defaultApiKey;

        public ZalmerelAPIConnector(IZalmerelListener listener)
        {
            this.listener = listener;
        }

        public ZalmerelAPIConnector(IZalmerelLoginListener listener)
        {
            this.loginListener = listener;
        }

        public void setApiKey(string key) { apiKey = key; }

        public void setXApiKey(string key) { xApiKey = key; }

        public void setXAccessToken(string token) { xAccessToken = token; }

        public void setSessionToken(string token) { sessionToken = token; }

        public void setZalmerelEntity(string entity) { this.entity = entity; }

        public void setDeviceGUID(string guid) { deviceGuid = guid; }

        public string getDeviceGUID()
        {
            if (deviceGuid == null)
            {
                deviceGuid = Guid.NewGuid().ToString();
            }
            return deviceGuid;
        }

        public void setDefaultApiKey() { defaultApiKey = true; }

        // PAGOS.

        public void createCheckout(Dictionary<string, object> data)
        {
            reply(listener.onCheckoutCreated, store =>
            {
                JObject input = JObject.FromObject(data);
                if (((double?)input["total"] ?? 0) <= 0 || string.IsNullOrEmpty((string)input["description"]))
                {
                    throw new ArgumentException("El total y la descripción son obligatorios");
                }
                var checkout = new JObject
                {
                    ["id"] = Store.NewId(),
                    ["total"] = (double)input["total"],
                    ["currency"] = (string)input["currency"] ?? "ARS",
                    ["description"] = input["description"],
                    ["reference"] = input["reference"] ?? Store.NewId(),
                    ["customer"] = input["customer"],
                    ["test"] = (bool?)input["test"] ?? false,
                    ["intent"] = new JObject { ["token"] = Store.NewId() }
                };
                Store.Table(store, "checkouts")[(string)checkout["intent"]["token"]] = checkout;
                return checkout;
            });
        }

        public void createPOS(POSMode mode, Dictionary<string, object> data)
        {
            reply(listener.onPosCreated, store =>
            {
                JObject input = JObject.FromObject(data);
                if (string.IsNullOrEmpty((string)input["name"]))
                {
                    throw new ArgumentException("El nombre del punto de venta es obligatorio");
                }
                return new JObject { ["uid"] = Store.NewId(), ["name"] = input["name"], ["mode"] = mode.ToString() };
            });
        }

        public void createCustomer(string it, Dictionary<string, object> customer)
        {
            reply(listener.onCustomerCreated, store =>
            {
                JObject checkout = findCheckout(store, it);
                JObject input = JObject.FromObject(customer);
                if (string.IsNullOrEmpty((string)input["email"]))
                {
                    throw new ArgumentException("El email del cliente es obligatorio");
                }
                checkout["customer"] = input;
                return input;
            });
        }

        public void getInstallments(string it, string bin, bool calculate)
        {
            reply(listener.onInstallmentsGetted, store =>
            {
                JObject checkout = findCheckout(store, it);
                JObject product = findProduct(bin);
                var card = new JObject
                {
                    ["product"] = new JObject { ["name"] = product["name"], ["lengths"] = product["lengths"], ["code"] = new JObject { ["length"] = product["codeLength"] }, ["logo"] = null },
                    ["issuer"] = new JObject { ["name"] = product["issuer"] }
                };
                return new JObject
                {
                    ["source"] = new JObject { ["name"] = product["name"], ["card"] = card },
                    ["installments"] = plans((double)checkout["total"], calculate)
                };
            });
        }

        public void listInstallments(double total)
        {
            reply(listener.onInstallmentsGetted, store => new JObject { ["installments"] = plans(total, true) });
        }

        public void createCardToken(string it, CardInput input, Dictionary<string, object> card)
        {
            reply(listener.onCardTokenCreated, store =>
            {
                if (Store.Table(store, "checkouts")[it ?? ""] == null && Store.Table(store, "refundIntents")[it ?? ""] == null)
                {
                    throw new ArgumentException("Intención de pago no encontrada");
                }
                JObject data = JObject.FromObject(card);
                string number = (string)(data["number"] ?? data["maskedPAN"] ?? data["PAN"]) ?? "";
                JObject product = findProduct(number);
                if (input != CardInput.Reader)
                {
                    if (!product["lengths"].Any(length => (int)length == number.Length) || !luhn(number))
                    {
                        throw new ArgumentException("Número de tarjeta inválido");
                    }
                    int year = (int)data["expiration_year"];
                    if (new DateTime(year < 100 ? year + 2000 : year, (int)data["expiration_month"], 1).AddMonths(1) <= DateTime.Today)
                    {
                        throw new ArgumentException("Tarjeta vencida");
                    }
                }
                var token = new JObject { ["token"] = Store.NewId(), ["bin"] = number.Substring(0, 6), ["last4"] = number.Substring(number.Length - 4), ["product"] = product["name"] };
                Store.Table(store, "cardTokens")[(string)token["token"]] = token;
                return new JObject { ["token"] = token["token"], ["description"] = product["name"] + " **** " + token["last4"], ["source"] = token };
            });
        }

        public void confirmOperation(string it, string cardToken, string installment, string securityCode)
        {
            reply(listener.onOperationConfirmed, store =>
            {
                JObject checkout = findCheckout(store, it);
                JObject card = (JObject)Store.Table(store, "cardTokens")[cardToken ?? ""];
                JToken plan = plans((double)checkout["total"], true).FirstOrDefault(p => (string)p["reference"] == installment);
                if (card == null || plan == null)
                {
                    throw new ArgumentException("Tarjeta o plan no encontrados");
                }
                bool approved = securityCode != null && securityCode.Length == (int)findProduct((string)card["bin"])["codeLength"];
                string uid = Store.NewId();
                var operation = new JObject
                {
                    ["id"] = uid,
                    ["uid"] = uid,
                    ["reference"] = checkout["reference"],
                    ["total"] = plan["totals"]["total"],
                    ["currency"] = checkout["currency"],
                    ["card"] = card,
                    ["installment"] = plan["name"],
                    ["created"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    ["status"] = status(approved ? "200" : "400", approved ? "Aprobado" : "Rechazado"),
                    ["refunded"] = 0.0,
                    ["captured"] = false
                };
                Store.Table(store, "operations")[uid] = operation;
                return new JObject { ["id"] = uid, ["status"] = operation["status"], ["total"] = operation["total"] };
            });
        }

        public void getOperation(string uid)
        {
            reply(listener.onOperationData, store => payment(findOperation(store, uid)));
        }

        public void getOperationByReference(string reference)
        {
            reply(listener.onOperationData, store =>
            {
                JObject operation = operations(store).FirstOrDefault(o => (string)o["reference"] == reference);
                if (operation == null)
                {
                    throw new ArgumentException("Operación no encontrada");
                }
                return payment(operation);
            });
        }

        public void getOperations(int page, int limit, Dictionary<string, object> filter)
        {
            reply(listener.onOperationsListed, store =>
            {
                List<JObject> matches = operations(store).Where(o => filter.All(f => o[f.Key] is JValue value
                    && Convert.ToString(value.Value, CultureInfo.InvariantCulture) == Convert.ToString(f.Value, CultureInfo.InvariantCulture))).ToList();
                return new JObject { ["docs"] = new JArray(matches.Skip(page * limit).Take(limit)), ["page"] = page, ["limit"] = limit, ["total"] = matches.Count };
            });
        }

        public void createRefundIntent(string uid)
        {
            reply(listener.onIntentCreated, store =>
            {
                JObject operation = findOperation(store, uid);
                if ((string)operation["status"]["code"] == "400" || remaining(operation) <= 0)
                {
                    throw new ArgumentException("La operación no admite devoluciones");
                }
                string token = Store.NewId();
                Store.Table(store, "refundIntents")[token] = uid;
                return new JObject { ["token"] = token };
            });
        }

        public void refundOperation(string intent, string uid, string cardToken, double? amount)
        {
            reply(listener.onOperationRefunded, store =>
            {
                JObject operation = findOperation(store, uid);
                JObject refundIntents = Store.Table(store, "refundIntents");
                if ((string)refundIntents[intent ?? ""] != uid)
                {
                    throw new ArgumentException("La intención de devolución no corresponde a la operación");
                }
                if (cardToken != null)
                {
                    JToken card = Store.Table(store, "cardTokens")[cardToken];
                    if (card == null || (string)card["bin"] != (string)operation["card"]["bin"] || (string)card["last4"] != (string)operation["card"]["last4"])
                    {
                        throw new ArgumentException("La tarjeta no es la de la operación");
                    }
                }
                double value = amount ?? remaining(operation);
                if (value <= 0 || Math.Round(value, 2) > remaining(operation))
                {
                    throw new ArgumentException("El monto supera lo que queda por devolver");
                }
                operation["refunded"] = Math.Round((double)operation["refunded"] + value, 2);
                operation["status"] = status("601", "Devuelto");
                refundIntents.Remove(intent);
                return operation;
            });
        }

        public void captureOperation(string uid, double amount)
        {
            reply(listener.onOperationCaptured, store =>
            {
                JObject operation = findOperation(store, uid);
                if ((string)operation["status"]["code"] != "200" || (bool)operation["captured"] || amount <= 0 || amount > (double)operation["total"])
                {
                    throw new ArgumentException("La operación no puede capturarse por ese monto");
                }
                operation["captured"] = true;
                operation["capturedTotal"] = amount;
                return operation;
            });
        }

        // INICIO DE SESIÓN.

        public void createSession(string email)
        {
            reply(loginListener.onSessionCreated, store =>
            {
                findAccount(email);
                string session = Store.NewId();
                Store.Table(store, "sessions")[session] = email;
                return new JObject { ["session"] = session };
            }, true);
        }

        public void validatePIN(string pin, string session)
        {
            reply(loginListener.onUserLogin, store =>
            {
                string email = (string)Store.Table(store, "sessions")[session ?? ""];
                if (email == null || (string)findAccount(email)["pin"] != pin)
                {
                    throw new ArgumentException("El PIN ingresado es incorrecto");
                }
                string token = Store.NewId();
                Store.Table(store, "sessionTokens")[token] = email;
                return new JObject { ["token"] = token };
            }, true);
        }

        public void createBiometric()
        {
            reply(loginListener.onBiometricCreate, store =>
            {
                string email = (string)Store.Table(store, "sessionTokens")[sessionToken ?? ""];
                if (email == null)
                {
                    throw new ArgumentException("Sesión no válida");
                }
                string refresh = Store.NewId();
                Store.Table(store, "refreshTokens")[refresh] = email;
                return new JObject { ["refreshToken"] = refresh };
            }, true);
        }

        public void renewBiometric(string refresh)
        {
            reply(loginListener.onBiometricRenew, store =>
            {
                JObject refreshTokens = Store.Table(store, "refreshTokens");
                string email = (string)refreshTokens[refresh ?? ""];
                if (email == null)
                {
                    throw new ArgumentException("Sesión vencida");
                }
                refreshTokens.Remove(refresh);
                string newRefresh = Store.NewId(), token = Store.NewId();
                refreshTokens[newRefresh] = email;
                Store.Table(store, "sessionTokens")[token] = email;
                return new JObject { ["refreshToken"] = newRefresh, ["sessionToken"] = token };
            }, true);
        }

        // RESPUESTAS.

        /// <summary>
        /// Runs the call against the store on a new foreground thread and answers the listener: missing
        /// credentials go to onError, a refused call to the callback with result false and its error.
        /// </summary>
        private void reply(Action<bool, Dictionary<string, object>> callback, Func<JObject, JObject> work, bool signIn = false)
        {
            new Thread(() =>
            {
                var answer = new Dictionary<string, object>();
                try
                {
                    answer["data"] = Store.Update(store =>
                    {
                        if (signIn ? !defaultApiKey : !authorized(store))
                        {
                            throw new UnauthorizedAccessException("No autorizado: faltan credenciales válidas");
                        }
                        return work(store);
                    });
                    answer["result"] = true;
                }
                catch (UnauthorizedAccessException e)
                {
                    if (listener != null) listener.onError(e.Message);
                    else loginListener.onError(e.Message);
                    return;
                }
                catch (Exception e)
                {
                    answer["result"] = false;
                    answer["error"] = e.Message;
                }
                callback((bool)answer["result"], answer);
            }).Start();
        }

        /// <summary>
        /// An api key, the x-api-key and access-token pair, or a session token issued by the sign-in
        /// service together with an entity.
        /// </summary>
        private bool authorized(JObject store)
        {
            return apiKey != null || (xApiKey != null && xAccessToken != null)
                || (sessionToken != null && entity != null && Store.Table(store, "sessionTokens")[sessionToken] != null);
        }

        private static JObject findCheckout(JObject store, string it)
        {
            JObject checkout = (JObject)Store.Table(store, "checkouts")[it ?? ""];
            if (checkout == null)
            {
                throw new ArgumentException("Intención de pago no encontrada");
            }
            return checkout;
        }

        private static JObject findOperation(JObject store, string uid)
        {
            JObject operation = (JObject)Store.Table(store, "operations")[uid ?? ""];
            if (operation == null)
            {
                throw new ArgumentException("Operación no encontrada");
            }
            return operation;
        }

        private static JObject findProduct(string digits)
        {
            JToken product = Store.Data["products"].FirstOrDefault(p => digits != null && digits.StartsWith((string)p["bin"]));
            if (product == null)
            {
                throw new ArgumentException("Medio de pago no detectado");
            }
            return (JObject)product;
        }

        private static JObject findAccount(string email)
        {
            JToken account = Store.Data["accounts"].FirstOrDefault(a => (string)a["email"] == email);
            if (account == null)
            {
                throw new ArgumentException("El usuario no existe");
            }
            return (JObject)account;
        }

        /// <summary>
        /// Newest first.
        /// </summary>
        private static IEnumerable<JObject> operations(JObject store)
        {
            return Store.Table(store, "operations").Properties().Select(p => (JObject)p.Value).Reverse();
        }

        private static JObject payment(JObject operation)
        {
            return new JObject { ["transaction"] = new JObject { ["payment"] = operation } };
        }

        private static JObject status(string code, string text)
        {
            return new JObject { ["code"] = code, ["text"] = text };
        }

        private static double remaining(JObject operation)
        {
            return Math.Round((double)operation["total"] - (double)operation["refunded"], 2);
        }

        /// <summary>
        /// The plans of stub-data.json on that total: each plan's total is the amount with its rate, and
        /// its installment that total over the count, to cents.
        /// </summary>
        private static JArray plans(double total, bool calculate)
        {
            var list = new JArray();
            foreach (JToken plan in Store.Data["plans"])
            {
                var item = new JObject { ["reference"] = plan["reference"], ["name"] = plan["name"], ["description"] = plan["description"] };
                if (calculate)
                {
                    double planTotal = Math.Round(total * (1 + (double)plan["rate"]), 2);
                    item["totals"] = new JObject
                    {
                        ["installment"] = new JObject { ["count"] = plan["count"], ["amount"] = Math.Round(planTotal / (int)plan["count"], 2) },
                        ["total"] = planTotal,
                        ["currency"] = new JObject { ["symbol"] = "$" }
                    };
                }
                list.Add(item);
            }
            return list;
        }

        private static bool luhn(string number)
        {
            int sum = 0;
            for (int i = 0; i < number.Length; i++)
            {
                int digit = number[number.Length - 1 - i] - '0';
                if (i % 2 == 1)
                {
                    digit = digit * 2 > 9 ? digit * 2 - 9 : digit * 2;
                }
                sum += digit;
            }
            return sum % 10 == 0;
        }
    }
}
