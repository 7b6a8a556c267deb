// The engine pushes {"tag","value"} messages through the relay, which passes each one to
// every other client.
var socket = new WebSocket((location.protocol === "https:" ? "wss://" : "ws://") + location.host + "/");
socket.onmessage = function (event) {
    var message = JSON.parse(event.data);
    if (message.tag === "Status") {
        var status = JSON.parse(message.value);
        document.getElementById("status").textContent = JSON.stringify(status, null, 1);
        document.getElementById("data").textContent = status.sbMsgType.Description;
        document.getElementById("cloud").textContent = status.cloud;
        document.getElementById("config").textContent = status.init_needed;
    } else if (message.tag === "SBData") {
        document.getElementById("sbdata").textContent = message.value;
    } else if (message.tag === "Logs") {
        var logs = document.getElementById("logs");
        logs.textContent = (message.value + "\n" + logs.textContent).split("\n").slice(0, 200).join("\n");
    } else if (message.tag === "Bot_Online") {
        document.getElementById("local").textContent = message.value;
    }
};
