#!/usr/bin/env python3
"""Поддельный GSM-модем на псевдотерминале (pty): замена настоящего модема для ModemTune (007).

Открывает pty, печатает имя его подчинённой стороны (или делает на неё ссылку --link) и отвечает на
AT-команды, как GSM-модем SIMCom SIM900: эхо (ATE), ответы текстом или кодами (ATV), OK / ERROR,
+CPIN, +CREG, +CSQ, +COPS, ATI, +CGMI, +CGMM, +CGMR, +CGSN, AT&V, мониторинг сот AT+CENG? и
незапрошенный ответ +CUSD через секунду после AT+CUSD. Неизвестные команды получают ERROR.
Mono открывает pty только с библиотекой ptyshim (LD_PRELOAD), см. README.

    python3 fakemodem.py [--link /tmp/ttyFAKE0] [--sim ready|pin|absent|puk] [--creg 1|0] [--fail AT+CMD] [--log]
"""
import argparse
import os
import re
import select
import sys
import threading
import time
import tty

parser = argparse.ArgumentParser(description="Поддельный GSM-модем на pty")
parser.add_argument("--link", help="символьная ссылка на подчинённую сторону pty")
parser.add_argument("--sim", default="ready", choices=["ready", "pin", "absent", "puk"],
                    help="состояние SIM-карты")
parser.add_argument("--creg", default="1", help="статус регистрации в сети в ответе +CREG")
parser.add_argument("--fail", action="append", default=[], help="команда, на которую модем ответит ERROR")
parser.add_argument("--log", action="store_true", help="печатать принятые команды")
args = parser.parse_args()

master, slave = os.openpty()
tty.setraw(slave)
name = os.ttyname(slave)
if args.link:
    if os.path.lexists(args.link):
        os.remove(args.link)
    os.symlink(name, args.link)
print("PORT " + (args.link or name), flush=True)

state = {"echo": True, "verbose": True, "quiet": False, "sim": args.sim, "s0": 0}
lock = threading.Lock()

INFO = {
    "ATI": ["SIM900 R11.0"],
    "ATI1": ["SIM900"],
    "ATI3": ["Revision:1137B13SIM900M64_ST"],
    "AT+CGMI": ["SIMCOM_Ltd"],
    "AT+CGMM": ["SIMCOM_SIM900"],
    "AT+CGMR": ["Revision:1137B13SIM900M64_ST"],
    "AT+CGSN": ["860000000000007"],
    "AT+COPS?": ['+COPS: 0,0,"MegaFon"'],
    "AT+CSQ": ["+CSQ: 20,0"],
    "AT+CSQ=?": ["+CSQ: (0-31,99),(0-7,99)"],
    "AT+CENG?": ["+CENG: 1,1",
                 '+CENG: 0,"0029,40,00,250,02,22,1a3f,05,00,1c47,255"',
                 '+CENG: 1,"0022,23,25,1a3e,250,02,1c47"',
                 '+CENG: 2,"0635,31,17,2b10,250,02,1c47"'],
}
# команды, на которые модем отвечает просто OK
PLAIN = re.compile(r'^AT(Z|&F|&W|&D[0-2]|&C[01]|&K[0-4]|Q0|S0=\d+|\+CBST=\d+,\d+,\d+|\+IPR=\d+'
                   r'|\+ICF=\d(,\d)?|\+IFC=\d,\d|\+CMGF=[01]|\+COPS=3,0|\+CENG=[0-3](,[01])?|\+CSCLK=0'
                   r'|\+CMEE=[0-2]|\+CLIP=[01]|\+CNMI=.*|)$')


def send(text):
    with lock:
        os.write(master, text.encode("ascii", "replace"))


def result(code):
    if state["quiet"]:
        return ""
    if state["verbose"]:
        return "\r\n%s\r\n" % code
    return {"OK": "0", "ERROR": "4"}[code] + "\r"


def info(lines):
    if state["verbose"]:
        return "\r\n" + "\r\n".join(lines) + "\r\n"
    return "".join("%s\r\n" % line for line in lines)


def answer(cmd):
    up = cmd.upper()
    if up in (c.upper() for c in args.fail):
        return result("ERROR")
    m = re.match(r"^ATE([01])$", up)
    if m:
        state["echo"] = m.group(1) == "1"
        return result("OK")
    m = re.match(r"^ATV([01])$", up)
    if m:
        state["verbose"] = m.group(1) == "1"
        return result("OK")
    if up == "AT&F":
        state.update(echo=True, verbose=True, quiet=False)
        return result("OK")
    if up == "ATQ0":
        state["quiet"] = False
        return result("OK")
    if up == "AT&V":
        return info(["ACTIVE PROFILE:", "E%d Q%d V%d &C1 &D2 S0:%03d" % (
            state["echo"], state["quiet"], state["verbose"], state["s0"])]) + result("OK")
    if up.startswith("ATS0="):
        state["s0"] = int(up[5:] or 0)
    if up == "AT+CPIN?":
        if state["sim"] == "absent":
            return info(["+CME ERROR: 10"]) if state["verbose"] else result("ERROR")
        return info(["+CPIN: " + {"ready": "READY", "pin": "SIM PIN", "puk": "SIM PUK"}[state["sim"]]]) + result("OK")
    m = re.match(r'^AT\+CPIN="?(\d{4})"?$', up)
    if m and state["sim"] == "pin":
        state["sim"] = "ready"
        return result("OK")
    if re.match(r'^AT\+CLCK="SC",0,"\d{4}"$', up) and state["sim"] == "ready":
        return result("OK")
    if up == "AT+CREG?":
        # пока SIM-карта не готова, модем не регистрируется в сети
        return info(["+CREG: 0," + (args.creg if state["sim"] == "ready" else "0")]) + result("OK")
    m = re.match(r'^AT\+CUSD=1,"([^"]*)",15$', up)
    if m:
        request = m.group(1)
        # ответ сети приходит позже, незапрошенной строкой; ModemTune показывает ответы с <m> не 0
        threading.Timer(1.0, send, ['\r\n+CUSD: 2,"Balans %s: 125.50 rub.",15\r\n' % request]).start()
        return result("OK")
    if up in INFO:
        return info(INFO[up]) + result("OK")
    if PLAIN.match(up):
        return result("OK")
    return result("ERROR")


line = b""
while True:
    try:
        data = os.read(master, 1024)
    except OSError:
        # никто не держит подчинённую сторону открытой: ждём
        time.sleep(0.05)
        continue
    for b in data:
        ch = bytes([b])
        if ch == b"\n":
            continue
        if ch == b"\r":
            cmd = line.decode("ascii", "replace").strip()
            line = b""
            if not cmd:
                continue
            if args.log:
                print(">> " + cmd, flush=True)
            out = (cmd + "\r") if state["echo"] else ""
            if cmd.upper().startswith("AT"):
                out += answer(cmd)
            send(out)
        else:
            line += ch
