#!/usr/bin/env python3
r"""Stands in for a GSM modem (a device) on a serial line: answers AT commands on stdin/stdout
(published as a serial port by socat, see start.sh), decodes the SMS-SUBMIT PDUs it is sent into
STATE/outbox.txt, builds SMS-DELIVER PDUs for incoming messages dropped in STATE/spool, keeps them
in STATE/sim.txt and announces them (+CMTI), and rings for injected calls (RING, +CLIP, AT+CLCC).
STATE/outbox.txt: one line per complete message: recipient, flash|normal, 7bit|8bit|ucs2, text
  (tab-separated; backslash, newline, CR and tab escaped as \\ \n \r \t; 8-bit data that is
  not text as hex). STATE/refuse.txt: one number per line, optionally followed by the +CMS ERROR
  code to answer (21 by default). STATE/spool/<any name>: "sms <number>" then a newline and the
  text (the rest of the file, UTF-8), or "call <number> [seconds it rings, default 3]".
STATE/sim.txt: "<index> <stat> <PDU>" per stored message. Usage: modem.py STATE [options]"""
import argparse, os, re, select, sys, time

GSM = ('@£$¥èéùìòÇ\nØø\rÅåΔ_ΦΓΛΩΠΨΣΘΞ\x1bÆæßÉ !"#¤%&\'()*+,-./0123456789:;<=>?'
       '¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyzäöñüà')
EXT = {0x0A: '\f', 0x14: '^', 0x28: '{', 0x29: '}', 0x2F: '\\', 0x3C: '[', 0x3D: '~', 0x3E: ']',
       0x40: '|', 0x65: '€'}
EXT_REV = {c: k for k, c in EXT.items()}

ap = argparse.ArgumentParser()
ap.add_argument('state')
ap.add_argument('--manufacturer', default='STANDIN')
ap.add_argument('--model', default='GSM-1')
ap.add_argument('--serial', default='351234567890123')
ap.add_argument('--imsi', default='001010123456789')
ap.add_argument('--revision', default='1.0')
ap.add_argument('--battery', type=int, default=75)
ap.add_argument('--signal', type=int, default=21)
ap.add_argument('--pin', default='')
ap.add_argument('--smsc', default='+10000000001')
opt = ap.parse_args()
ST = opt.state
SPOOL = os.path.join(ST, 'spool')
SIM = os.path.join(ST, 'sim.txt')
os.makedirs(SPOOL, exist_ok=True)

echo, mt, locked, ref = True, 0, bool(opt.pin), 0
parts, calls = {}, []  # concatenation parts; ringing calls [number, next ring, end]


def out(s):
    b = s.encode('ascii')
    while b:
        b = b[os.write(1, b):]


def reply(*lines, end='OK'):
    out(''.join('\r\n' + l for l in lines) + ('\r\n' if lines else '') + '\r\n' + end + '\r\n')


def load():
    sim = {}
    if os.path.exists(SIM):
        for l in open(SIM):
            i, s, p = l.split()
            sim[int(i)] = [int(s), p]
    return sim


def save(sim):
    with open(SIM + '.tmp', 'w') as f:
        f.writelines('%d %d %s\n' % (i, s, p) for i, (s, p) in sorted(sim.items()))
    os.replace(SIM + '.tmp', SIM)


def bcd(num):
    d = num.lstrip('+') + ('F' if len(num.lstrip('+')) % 2 else '')
    return ''.join(d[i + 1] + d[i] for i in range(0, len(d), 2))


def address(num):  # length in digits, type, BCD digits
    if not re.fullmatch(r'\+?\d+', num):
        raise ValueError('not a number: ' + num)
    return '%02X%s%s' % (len(num.lstrip('+')), '91' if num[0] == '+' else '81', bcd(num))


def semi(v):  # one BCD octet, nibbles swapped
    return '%X%X' % (v % 10, v // 10)


def deliver(number, text):
    """SMS-DELIVER PDU (with SMSC field) for text from number, 7-bit if it fits, else UCS2."""
    sc = '91' + bcd(opt.smsc)
    t = time.localtime()
    q = t.tm_gmtoff // 900
    tz = semi(abs(q))
    tz = tz[0] + '%X' % (int(tz[1], 16) | (8 if q < 0 else 0))  # bit 3: time zone sign
    head = '%02X%s04%s00' % (len(sc) // 2, sc, address(number))
    stamp = ''.join(semi(v) for v in (t.tm_year % 100, t.tm_mon, t.tm_mday, t.tm_hour, t.tm_min,
                                      t.tm_sec)) + tz
    try:
        sept = []
        for c in text:
            sept += [GSM.index(c)] if c in GSM and c != '\x1b' else [0x1B, EXT_REV[c]]
        if len(sept) > 160:
            raise ValueError('text longer than one message')
        n = sum(s << 7 * k for k, s in enumerate(sept))
        return head + '00' + stamp + '%02X' % len(sept) + n.to_bytes((len(sept) * 7 + 7) // 8, 'little').hex().upper()
    except KeyError:
        ud = text.encode('utf-16-be')
        if len(ud) > 140:
            raise ValueError('text longer than one message')
        return head + '08' + stamp + '%02X' % len(ud) + ud.hex().upper()


def digits(b, n):
    return ''.join('0123456789*#abcF'[(x >> s) & 15] for x in b for s in (0, 4))[:n]


def submit(count, pdu):
    """Decodes an SMS-SUBMIT; returns the answer to AT+CMGS."""
    global ref
    b = bytes.fromhex(pdu)
    if not b or len(b) - 1 - b[0] != count:
        raise ValueError('length does not match AT+CMGS')
    b = b[1 + b[0]:]
    fo = b[0]
    if fo & 3 != 1:
        raise ValueError('not an SMS-SUBMIT')
    n, toa = b[2], b[3]
    if (toa >> 4) & 7 == 5:
        raise ValueError('alphanumeric recipient')
    rcpt = ('+' if (toa >> 4) & 7 == 1 else '') + digits(b[4:4 + (n + 1) // 2], n)
    p = 4 + (n + 1) // 2 + 1  # past the protocol identifier
    dcs = b[p]
    p += 1 + {0: 0, 2: 1, 1: 7, 3: 7}[(fo >> 3) & 3]  # validity period
    if dcs >> 6 in (0, 1) and not dcs & 0x20:
        alpha, flash = (dcs >> 2) & 3, dcs & 0x13 == 0x10
    elif dcs >> 4 == 15:
        alpha, flash = (dcs >> 2) & 1, dcs & 3 == 0
    else:
        raise ValueError('unsupported coding')
    if alpha == 3:
        raise ValueError('reserved alphabet')
    udl, ud = b[p], b[p + 1:]
    if udl > (160 if alpha == 0 else 140) or len(ud) < ((udl * 7 + 7) // 8 if alpha == 0 else udl):
        raise ValueError('user data length')
    hl, concat = 0, None
    if fo & 0x40:
        hl, i = ud[0] + 1, 1
        while i < hl:
            iei, ln = ud[i], ud[i + 1]
            if iei in (0, 8):
                v = ud[i + 2:i + 2 + ln]
                concat = (int.from_bytes(v[:-2], 'big'), v[-2], v[-1])
                if not 0 < concat[2] <= concat[1]:
                    raise ValueError('part number')
            i += 2 + ln
    if alpha == 0:
        n = int.from_bytes(ud, 'little')
        data = [(n >> 7 * k) & 127 for k in range(udl)][(hl * 8 + 6) // 7:]
    else:
        data = ud[hl:udl]
    for r in open(os.path.join(ST, 'refuse.txt')).read().splitlines() if os.path.exists(os.path.join(ST, 'refuse.txt')) else []:
        r = r.split()
        if r and r[0].lstrip('+') == rcpt.lstrip('+'):
            return '+CMS ERROR: ' + (r[1] if len(r) > 1 else '21')
    ref = ref % 255 + 1
    if concat:
        key = (rcpt,) + concat[:2]
        got = parts.setdefault(key, {})
        got[concat[2]] = data
        if len(got) < concat[1]:
            return '+CMGS: %d' % ref
        del parts[key]
        data = [x for k in sorted(got) for x in got[k]]
        data = data if alpha == 0 else bytes(data)
    if alpha == 0:
        text, i = '', 0
        while i < len(data):
            c = data[i]
            if c == 0x1B and i + 1 < len(data):
                i += 1
                text += EXT.get(data[i], GSM[data[i]])
            elif c != 0x1B:
                text += GSM[c]
            i += 1
    elif alpha == 2:
        text = data.decode('utf-16-be')
    else:
        text = data.decode('latin-1') if all(32 <= x < 127 or x >= 160 or x in (9, 10, 13) for x in data) else data.hex().upper()
    text = text.replace('\\', '\\\\').replace('\n', '\\n').replace('\r', '\\r').replace('\t', '\\t')
    with open(os.path.join(ST, 'outbox.txt'), 'a', encoding='utf-8') as f:
        f.write('%s\t%s\t%s\t%s\n' % (rcpt, 'flash' if flash else 'normal', ('7bit', '8bit', 'ucs2')[alpha], text))
    return '+CMGS: %d' % ref


def command(line):
    global echo, mt, locked
    c = line[2:].upper() if line[:2].upper() == 'AT' else None
    sim_cmd = c is not None and re.match(r'\+(CIMI|CMG|CNMI)', c)
    if c is None:
        reply(end='ERROR')
    elif locked and sim_cmd:
        reply(end='+CME ERROR: 11')
    elif c in ('', 'E', 'E0', 'E1', 'Z'):
        echo = echo if c == '' else c != 'E0'
        mt = 0 if c == 'Z' else mt
        reply()
    elif c == '+CPIN?':
        reply('+CPIN: ' + ('SIM PIN' if locked else 'READY'))
    elif c.startswith('+CPIN='):
        ok = locked and line[8:].strip('"') == opt.pin
        locked = locked and not ok
        reply(end='OK' if ok else '+CME ERROR: ' + ('16' if locked else '3'))
    elif c in ('+CGMI', '+CGMM', '+CGSN', '+CIMI', '+CGMR'):
        reply(dict(zip(('+CGMI', '+CGMM', '+CGSN', '+CIMI', '+CGMR'),
                       (opt.manufacturer, opt.model, opt.serial, opt.imsi, opt.revision)))[c])
    elif c == '+CBC':
        reply('+CBC: 0,%d' % opt.battery)
    elif c == '+CSQ':
        reply('+CSQ: %d,99' % opt.signal)
    elif c == '+CMGF=0' or re.fullmatch(r'\+CLIP=[01]', c):
        reply()
    elif re.fullmatch(r'\+CNMI=\d?(,\d?){0,4}', c):
        f = c[6:].split(',')
        mt = int(f[1]) if len(f) > 1 and f[1] else 0
        reply()
    elif c == '+CLCC':
        reply(*['+CLCC: %d,1,4,0,0,"%s",%d,""' % (i + 1, k[0], 145 if k[0][0] == '+' else 129)
                for i, k in enumerate(calls)])
    elif re.fullmatch(r'\+CMGS=\d+', c):
        return int(c[6:])
    elif re.fullmatch(r'\+CMGL=[0-4]', c):
        sim, s = load(), int(c[6:])
        got = [i for i in sorted(sim) if s in (4, sim[i][0])]
        reply(*sum((['+CMGL: %d,%d,,%d' % (i, sim[i][0], len(sim[i][1]) // 2 - 1 - int(sim[i][1][:2], 16)),
                     sim[i][1]] for i in got), []))
        for i in got:
            sim[i][0] |= 1
        save(sim)
    elif re.fullmatch(r'\+CMGR=\d+', c):
        sim, i = load(), int(c[6:])
        if i not in sim:
            return reply(end='+CMS ERROR: 321')
        s, p = sim[i]
        reply('+CMGR: %d,,%d' % (s, len(p) // 2 - 1 - int(p[:2], 16)), p)
        sim[i][0] |= 1
        save(sim)
    elif re.fullmatch(r'\+CMGD=\d+(,[0-4])?', c):
        sim = load()
        sim.pop(int(c[6:].split(',')[0]), None)
        save(sim)
        reply()
    else:
        reply(end='ERROR')


def inject():
    now = time.time()
    for name in sorted(os.listdir(SPOOL)):
        f = os.path.join(SPOOL, name)
        if now - os.path.getmtime(f) < 0.3:
            continue  # may still be being written
        try:
            with open(f, 'rb') as fh:
                raw = fh.read()
            os.remove(f)
            head, _, text = raw.decode('utf-8').partition('\n')
            w = head.split()
            if w[0] == 'sms' and len(w) == 2:
                sim = load()
                i = min(set(range(1, len(sim) + 2)) - set(sim))
                sim[i] = [0, deliver(w[1], text)]
                save(sim)
                if mt:
                    out('\r\n+CMTI: "SM",%d\r\n' % i)
            elif w[0] == 'call' and len(w) in (2, 3):
                address(w[1])
                calls.append([w[1], now, now + (float(w[2]) if len(w) == 3 else 3)])
            else:
                raise ValueError('unknown spool entry')
        except (ValueError, IndexError) as e:
            print('modem: %s: %s' % (name, e), file=sys.stderr)
    for k in calls[:]:
        if now >= k[2]:
            calls.remove(k)  # the caller hangs up: a missed call
        elif now >= k[1]:
            k[1] += 3
            out('\r\nRING\r\n\r\n+CLIP: "%s",%d,"",,"",0\r\n' % (k[0], 145 if k[0][0] == '+' else 129))


buf, count = b'', None
while True:
    if select.select([0], [], [], 0.3)[0]:
        data = os.read(0, 4096)
        if not data:
            break
        buf += data
    while True:
        if count is None:
            m = re.search(rb'[\r\n]', buf)
            if not m:
                break
            line, buf = buf[:m.start()].decode('latin-1').strip(), buf[m.end():]
            if echo and line:
                out(line + '\r')
            if line:
                count = command(line)
                if count is not None:
                    out('\r\n> ')
        else:
            if b'\x1a' not in buf:
                break
            pdu, _, buf = buf.partition(b'\x1a')
            pdu = pdu.decode('latin-1').strip()
            if echo:
                out(pdu)
            try:
                answer = submit(count, pdu)
                reply(answer) if answer.startswith('+CMGS') else reply(end=answer)
            except (ValueError, IndexError, KeyError, UnicodeDecodeError) as e:
                print('modem: refused PDU: %s' % e, file=sys.stderr)
                reply(end='ERROR')
            count = None
    if count is None and not buf:
        inject()
