using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;
using Briderix.Snmp;
using IPEndPoint = System.Net.IPEndPoint;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Container;
using Cysaren.ServerSentinel.General;
using Cysaren.ServerSentinel.SNMP.Adapter;

internal class TrapSession : IDisposable
{
    #region Fields
    /// <summary>Порт прослушивания SNMP трапов.</summary>
    private readonly Int32 mListenerPort;

    /// <summary>Состояние 'прослушивателя'.</summary>
    private Boolean mListenerState;

    /// <summary>Объект для прослушивания входящих SNMP трапов.</summary>
    private Manager mManager;
    #endregion

    #region Events
    /// <summary>Происходит при получении с сетевого интерфейса SNMP трапа.</summary>
    public event EventHandler<SnmpTrapMessage> TrapReceived;

    /// <summary>Происходит при возникновении исключительных ситуаций в 'прослушивателе'.</summary>
    public event EventHandler<Exception> ErrorOccurred;
    #endregion

    #region Constructors
    /// <summary>Конструктор.</summary>
    /// <param name="listenerPort">Порт прослушивания SNMP трапов.</param>
    public TrapSession(Int32 listenerPort)
    {
        mListenerPort = listenerPort;
    }
    #endregion Constructors

    #region Public methods
    /// <summary>Запуск 'прослушивателя' SNMP трапов.</summary>
    public void Start()
    {
        IPEndPoint[] udpListeners;

        // Calling Start again while listening does nothing, so no second Manager is created.
        if(mListenerState)
            return;
        mManager = new Manager();
        mManager.Error += ManagerOnError;
        // Binding to IPv6Any means IPv4 senders show up as IPv4-mapped IPv6 addresses. The
        // delivery worker maps those back to IPv4.
        mManager.Start(TrapMessageDeliveryWorker, new IPEndPoint(IPAddress.IPv6Any, mListenerPort), true, true, null);

        udpListeners = IPGlobalProperties.GetIPGlobalProperties().GetActiveUdpListeners();
        // The count includes this session's own socket, so more than one listener on the port
        // means something else shares it. This is only reported through ErrorOccurred. Start still
        // completes and the session is marked as listening.
        if(IsMultipleListenersForAddressFamilyInUse(udpListeners, AddressFamily.InterNetwork) ||
            IsMultipleListenersForAddressFamilyInUse(udpListeners, AddressFamily.InterNetworkV6))
            ManagerOnError(this, new ErrorEventArgs(
                new SnmpTrapServerException(SnmpAdapterResources.MultiplieUdpListenersError.FormatStringInv(mListenerPort))));

        // This is set only after Manager.Start returns. If that call throws, the session stays not
        // started.
        mListenerState = true;
    }

    /// <summary>Определяет, используются ли несколько 'прослушивателей' одного отдельного семейства 
    /// интернет-адресов на одном и том же порте.</summary>
    /// <param name="udpListeners">Список адресов и портов 'прослушивателей'.</param>
    /// <param name="addressFamily">Семейство интернет-адресов порта.</param>
    /// <returns><b>true</b>, если несколько 'прослушивателей' одного И ТОГО же семейства 
    /// интернет-адресов используют один и тот же порт, в ином случае - <b>false</b>.</returns>
    private Boolean IsMultipleListenersForAddressFamilyInUse(IPEndPoint[] udpListeners, AddressFamily addressFamily)
    {
        // Example: this listener plus one other IPv4 socket on the same port gives 2, which
        // returns true. A single listener gives 1, which returns false.
        return udpListeners.Where(pUdpListener => pUdpListener.AddressFamily == addressFamily)
            .Count(pUdpListener => pUdpListener.Port == mListenerPort) > 1;
    }

    /// <summary>Opens the shared listener for a new subscriber; does nothing when it is listening already.</summary>
    public void Open()
    {
        Start();
    }

    /// <summary>Tells whether no handler is subscribed to either event any more. The listener is then
    /// closed, so its port is free for the next session on it.</summary>
    /// <returns><b>true</b> when nobody receives the traps of this session any more.</returns>
    public Boolean HasNoReceiver()
    {
        if(IsTrapServerSubscribeOnTrapMessageReceived || IsTrapServerSubscribeOnErrorOccured)
            return false;
        if(mListenerState)
        {
            mManager.Close();
            mListenerState = false;
        }
        return true;
    }

    /// <summary>Останов 'прослушивателя' SNMP трапов.</summary>
    public Boolean Stop()
    {
        // Stop returns false and leaves the Manager open when the session was never started.
        if(!mListenerState)
            return false;
        mManager.Close();
        mListenerState = false;
        return true;
    }
    #endregion

    #region Private methods
    /// <summary>Определяет, есть ли подписчики у события <see cref="TrapReceived"/>.</summary>
    /// <returns><b>true</b>, если есть подписчики у события <see cref="TrapReceived"/>, 
    /// в ином случае - <b>false</b>.</returns>
    private Boolean IsTrapServerSubscribeOnTrapMessageReceived
    {
        get
        {
            if(TrapReceived != null && TrapReceived.GetInvocationList().IsNotEmpty())
                return true;
            return false;
        }
    }

    /// <summary>Определяет, есть ли подписчики у события <see cref="ErrorOccurred"/>.</summary>
    /// <returns><b>true</b>, если есть подписчики у события <see cref="ErrorOccurred"/>, 
    /// в ином случае - <b>false</b>.</returns>
    private Boolean IsTrapServerSubscribeOnErrorOccured
    {
        get
        {
            if(ErrorOccurred != null && ErrorOccurred.GetInvocationList().IsNotEmpty())
                return true;
            return false;
        }
    }

    /// <summary>Обработчик события менеджера SNMP - возникновение исключительной ситуации в нём.</summary>
    /// <param name="pSender"></param>
    /// <param name="pErrorEventArgs">Аргументы события <see cref="Briderix.Snmp.Manager.Error "/> менеджера 
    /// SNMP.</param>
    private void ManagerOnError(Object pSender, ErrorEventArgs pErrorEventArgs)
    {
        EventHandler<Exception> errorOccured;

        // Copying the delegate first keeps the null check and the invoke on the same instance,
        // even if the last handler unsubscribes in between.
        errorOccured = ErrorOccurred;
        if(errorOccured == null)
            return;
        errorOccured.Invoke(pSender, pErrorEventArgs.GetException());
    }

    /// <summary>Обработчик системного события менеджера SNMP для доставки SNMP 'трапа'.</summary>
    /// <param name="pManagerSender"></param>
    /// <param name="pManagerEventArgs">Аргументы завершения асинхронного получения UDP дейтаграммы с 
    /// Трапом.</param>
    private void TrapMessageDeliveryWorker(Manager pManagerSender, MessageBase pManagerEventArgs,
        Object pManagerUserValue)
    {
        SnmpTrapMessage snmpTrapMessage;
        Trap1Message tTrap1Message;
        Trap2Message tTrap2Message;

        snmpTrapMessage = new SnmpTrapMessage
        {
            Port = mListenerPort,
            TimeStamp = pManagerEventArgs.TimeStamp,
            Community = pManagerEventArgs.Community
        };
        if(pManagerEventArgs.Origin.Address.IsIPv4MappedToIPv6)
            snmpTrapMessage.ClientIP = pManagerEventArgs.Origin.Address.MapToIPv4();
        else
            snmpTrapMessage.ClientIP = pManagerEventArgs.Origin.Address;
        pManagerEventArgs.Variables.ForEach<Variable>(c => 
            snmpTrapMessage.Variables.Add(new OidNode(c.Id, SnmpTypeConverter.ToSnmpData(c.Value))));

        if((tTrap1Message = pManagerEventArgs as Trap1Message) != null)
        {
            snmpTrapMessage.TrapVersion = TrapType.TrapV1;
            snmpTrapMessage.EnterpriseOid = tTrap1Message.Enterprise;
            snmpTrapMessage.GenericTrap = tTrap1Message.GenericTrap;
            snmpTrapMessage.SpecificTrap = tTrap1Message.SpecificTrap;
        }
        else if((tTrap2Message = pManagerEventArgs as Trap2Message) != null)
        {
            snmpTrapMessage.TrapVersion = TrapType.TrapV2;
            snmpTrapMessage.EnterpriseOid = tTrap2Message.Oid;
        }
        else
        {
            InformMessage informMessage;

            if((informMessage = pManagerEventArgs as InformMessage) != null)
            {
                snmpTrapMessage.TrapVersion = TrapType.Inform;
                snmpTrapMessage.EnterpriseOid = InformMessageExtensions.GetVariableValueText(informMessage);
                // Only informs from private IPv4 or IPv6 link-local senders get a response.
                // Informs from other senders are still delivered to subscribers, just not
                // acknowledged.
                if(informMessage.Origin.Address.IsIPv4PrivateAddress() || 
                    informMessage.Origin.Address.IsIPv6LinkLocal)
                {
                    ResponseMessage tResponse;

                    tResponse = pManagerSender.CreateResponse(informMessage);
                    pManagerSender.Send(tResponse, informMessage.Origin);
                }
            }
        }

        // Subscribers run on the thread pool so a slow handler cannot hold up the Manager
        // callback. Because of this, the order in which handlers see messages is not guaranteed to
        // match the order they arrived.
        Task.Run(() =>
        {
            EventHandler<SnmpTrapMessage> trapMessageReceived;

            trapMessageReceived = TrapReceived;
            if(trapMessageReceived == null)
                return;
            trapMessageReceived.Invoke(this, snmpTrapMessage);
        });
    }
    #endregion

    #region Destructor and Dispose
    /// <summary>Освобождение управляемых ресурсов.</summary>
    /// <param name="pDisposing">Пометка <i>Освобождение</i>.</param>
    protected virtual void Dispose(Boolean pDisposing)
    {
        // From the finalizer, mManager is left alone because it may already have been finalized
        // itself.
        if(pDisposing)
            mManager?.Dispose();
    }

    /// <summary>Освобождение управляемых и неуправляемых ресурсов.</summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>Деструктор.</summary>
    ~TrapSession()
    {
        Dispose(false);
    }
    #endregion
}
