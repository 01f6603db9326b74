/*
 * Owns the login scene's TCP connection to the game server. OnInit creates the socket and starts a
 * coroutine that connects after a short delay and then begins an asynchronous receive loop. Each
 * receive callback hands the bytes to the shared Message buffer, which reports decoded messages
 * through OnProcessResponseMessage, and then re-arms the receive. Update runs on the main thread:
 * it reports the first successful connection to the login panel once, and it turns a
 * CloseSocketAsync request into a delayed close. SendRequest packs its data and sends it
 * synchronously.
 */
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

public class ClientManager : LoginBaseManager
{
    private static ClientManager _instance; //全局登录serviceActor变量存储
    public static ClientManager Instance
    {
        get { return _instance; }
    }

    /*---------和server连接的相关字段---------*/
    //ip地址, the environment variable SERVER_IP when it is set
    private static readonly string IP = Environment.GetEnvironmentVariable("SERVER_IP") ?? "203.0.113.10";
    //端口号
    private const int PORT = 9001;
    //实例化一个负责和server交互的socket
    public Socket clientSocket;
    //移动端直接关闭时需要将服务器端socket关闭..
    private bool closeSocket;


    //连接开关(防止在连接成功后重复转换场景)
    private bool connectSwitch;
    

    //消息类
    private Message msg = new Message();
    public ClientManager(LoginSceneFacade loginSceneFacade) : base(loginSceneFacade)
    {
        _instance = this;
    }

    public override void OnInit()
    {
        clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

        try
        {
            // The connect itself runs after the coroutine's first yield, so its failures are
            // caught in ConnectIE rather than here.
            loginSceneFacade.StartCoroutine(ConnectIE());
        }
        catch (Exception e)
        {
            Debug.LogWarning("无法连接到服务器" + e);
            LoginPanelManager.Instance.ConnectFail();

        }
    }


    IEnumerator ConnectIE()
    {
        yield return new WaitForSeconds(0.2f);
        try
        {
            //开始连接
            clientSocket.Connect(IP, PORT);

            // The first receive is armed only after Connect returns, so a failed connect goes
            // straight to the catch without starting the loop.
            Start();

        }
        catch (Exception e)
        {
            Debug.LogWarning("无法连接到服务器" + e);

            LoginPanelManager.Instance.ConnectFail();

        }
    }

    private void Start()
    {
        // Reads into msg.Data from StartIndex for up to RemainSize bytes; ReceiveCallback then
        // runs on a thread-pool thread, not on the Unity main thread.
        clientSocket.BeginReceive(msg.Data, msg.StartIndex, msg.RemainSize, SocketFlags.None, ReceiveCallback, null);
    }

    public override void Update()
    {
        // The close is started here from Update, and the flag is cleared so that each
        // CloseSocketAsync call starts only one delayed close.
        if(closeSocket)
        {
            loginSceneFacade.StartCoroutine(CloseSocketIE());
            closeSocket = false;
        }

        // The connect happens inside a coroutine, so the result is polled here. connectSwitch
        // makes ConnectSuccess fire once even though Connected stays true.
        if (clientSocket.Connected && !connectSwitch)
        {
            connectSwitch = true;

            LoginPanelManager.Instance.ConnectSuccess();
        }
    }

    //异步收消息
    private void ReceiveCallback(IAsyncResult ar)
    {
        try
        {
            // After Close the socket reports not connected, so a late callback returns without
            // calling EndReceive and the loop ends.
            if (clientSocket == null || !clientSocket.Connected)
            {
                return;
            }

            //从服务器获取消息并检查有无合法处理过的消息, 这里接受到的是客户端收到的服务器消息
            int count = clientSocket.EndReceive(ar);

            //如果接收到空消息， 即数量为零（soket连接返回状态，量为0代表连接断开）..
            if (count == 0)
            {
                // EndReceive returning zero means the server closed the connection, so the loop
                // stops here without re-arming.
                Close();
                return;
            }

            // ReadMessage takes the byte count and calls OnProcessResponseMessage for decoded
            // messages; the next receive is armed only after it returns.
            msg.ReadMessage(count, OnProcessResponseMessage);

            Start();

        }
        catch (Exception e)
        {
            Debug.Log("Exception: ClientManager.ReceiveCallback: e = " + e);
            // Any failure here, including EndReceive on a closed socket, closes the socket and
            // ends the receive loop.
            Close();
        }
    }

    /*-------如下方法是在结束游戏时关闭client与server的连接资源才调用----*/
    private void Close()
    {
        if (clientSocket != null)
        {
            clientSocket.Close();
        }
    }

    IEnumerator CloseSocketIE()
    {
        yield return new WaitForSeconds(1f);
        Close();
    }


    //异步关闭方法
    public void CloseSocketAsync()
    {
        closeSocket = true;
    }

    //同步关闭方法
    public void CloseSocketSync()
    {
        Close();
    }


    //将编码数据给服务器
    public void SendRequest(RequestCode requestCode, ActionCode actionCode, string data)
    {
        try
        {
            byte[] bytes = Message.PackData(requestCode, actionCode, data);

            //发送数据包给服务器
            clientSocket.Send(bytes);
        }
        catch (Exception e)
        {
            // Only a failed Login send is reported to the login panel; send failures for other
            // actions produce no message.
            if (actionCode.Equals(ActionCode.Login))
            {
                Debug.LogWarning("无法连接到服务器" + e);

                LoginPanelManager.Instance.ConnectFail();
            }
        }
    }

    //用于处理收到的服务器端消息
    private void OnProcessResponseMessage(ActionCode actionCode, string data)
    {
        RequestManager.Instance.HandleResponse(actionCode, data);
    }
}
