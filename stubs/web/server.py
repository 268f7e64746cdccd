#!/usr/bin/env python3
"""STAND-IN, not the real web: one local server for what the two programs reach on the web (the video site's
watch pages, player script, media and search page, the site's sign-in page, the search engine's front page
(the network check), and the vendor's update, message, component, licence and report services). The programs
reach it through their own proxy setting (127.0.0.1 and --port), over plain HTTP and over HTTPS by CONNECT, with a
certificate for the served hosts that is made at start (--install-ca adds its authority to Mono's trust store with
cert-sync). Every answer is built from the media files of --media: each file is a video whose id is its name. The
licence service always refuses.

    python3 stubs/web/server.py --media DIR [--port 8899] [--state DIR] [--version V] [--install-ca]
"""
import argparse, base64, hashlib, hmac, html, json, os, random, re, socket, ssl, string, subprocess, sys, threading, \
    time, urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

MEDIA_HOST = "rr1---sn-standin.googlevideo.com"
SITE_HOSTS = {"www.youtube.com", "youtube.com", "m.youtube.com", "youtu.be", "i.ytimg.com", "accounts.google.com",
              "www.google.com", MEDIA_HOST}
VENDOR_HOSTS = {"vendor.example", "www.vendor.example", "offer-vendor.example", "www.offer-vendor.example",
                "promo.example", "www.promo.example"}
ARGS = PLAYER = SECRET = None


def make_certificate(state):
    """A certificate authority and one server certificate naming every served host, made once in state/."""
    ca, key, crt = (os.path.join(state, n) for n in ("ca.pem", "server.key", "server.pem"))
    ext, san = os.path.join(state, "san.cnf"), "subjectAltName=" + ",".join(
        "DNS:" + h for h in sorted(SITE_HOSTS | VENDOR_HOSTS)) + "\n"
    if os.path.exists(crt) and os.path.exists(ext) and open(ext).read() == san:
        return ca, key, crt
    os.makedirs(state, exist_ok=True)
    cakey = os.path.join(state, "ca.key")
    run = lambda *a: subprocess.run(a, check=True, capture_output=True)
    if not os.path.exists(cakey):  # the authority is kept, so a trust store that holds it stays right
        run("openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-keyout", cakey, "-out", ca, "-days", "3650",
            "-subj", "/CN=Local web stand-in CA " + os.urandom(4).hex())  # its own name: trust stores file by name
    run("openssl", "req", "-newkey", "rsa:2048", "-nodes", "-keyout", key, "-out", crt + ".csr",
        "-subj", "/CN=web stand-in")
    with open(ext, "w") as f:
        f.write(san)
    run("openssl", "x509", "-req", "-in", crt + ".csr", "-CA", ca, "-CAkey", cakey, "-CAcreateserial",
        "-out", crt, "-days", "3650", "-extfile", ext)
    return ca, key, crt


def videos():
    """Every media file of --media, by id (its name without extension)."""
    out = {}
    for n in sorted(os.listdir(ARGS.media)):
        p = os.path.join(ARGS.media, n)
        if os.path.isfile(p) and not n.startswith(".") and n != "unavailable.txt":
            out[os.path.splitext(n)[0]] = p
    return out


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"
    tls_host = None

    def log_message(self, fmt, *a):
        sys.stderr.write("[web] %s %s\n" % (self.tls_host or "", fmt % a))

    # ---- transport -------------------------------------------------------------------------------------------
    def do_CONNECT(self):
        host = self.path.split(":")[0].lower()
        if host not in SITE_HOSTS | VENDOR_HOSTS:
            self.send_error(502, "Host not served by the stand-in")
            return
        self.send_response(200, "Connection established")
        self.end_headers()
        self.wfile.flush()
        conn = self.server.tls.wrap_socket(self.connection, server_side=True)
        self.connection, self.tls_host = conn, host
        self.rfile = conn.makefile("rb", -1)
        self.wfile = conn.makefile("wb", 0)
        self.close_connection = False
        while not self.close_connection:
            self.handle_one_request()

    def target(self):
        """(scheme, host, path, query dict) of the request, proxied (absolute URL) or inside CONNECT."""
        u = urllib.parse.urlsplit(self.path)
        host = (u.hostname or self.tls_host or self.headers.get("Host", "").split(":")[0]).lower()
        scheme = "https" if self.tls_host else (u.scheme or "http")
        q = {k: v[0] for k, v in urllib.parse.parse_qs(u.query, keep_blank_values=True).items()}
        return scheme, host, u.path or "/", q

    def send(self, code, body, ctype="text/html; charset=utf-8", extra=None):
        if isinstance(body, str):
            body = body.encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        for k, v in (extra or {}).items():
            self.send_header(k, v)
        self.end_headers()
        if self.command != "HEAD":
            self.wfile.write(body)

    def send_file(self, path, ctype):
        """A file with Range support, as media servers answer."""
        size = os.path.getsize(path)
        start, end, code = 0, size - 1, 200
        m = re.match(r"bytes=(\d*)-(\d*)", self.headers.get("Range", ""))
        if m and (m.group(1) or m.group(2)):
            if m.group(1):
                start = int(m.group(1))
                end = int(m.group(2)) if m.group(2) else size - 1
            else:
                start = max(0, size - int(m.group(2)))
            if start >= size:
                self.send(416, b"", extra={"Content-Range": "bytes */%d" % size})
                return
            end, code = min(end, size - 1), 206
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Accept-Ranges", "bytes")
        self.send_header("Content-Length", str(end - start + 1))
        if code == 206:
            self.send_header("Content-Range", "bytes %d-%d/%d" % (start, end, size))
        self.end_headers()
        if self.command == "HEAD":
            return
        with open(path, "rb") as f:
            f.seek(start)
            left = end - start + 1
            while left > 0:
                chunk = f.read(min(65536, left))
                if not chunk:
                    break
                self.wfile.write(chunk)
                left -= len(chunk)

    def route(self):
        scheme, host, path, q = self.target()
        if host in SITE_HOSTS:
            return site(self, host, path, q)
        if host in VENDOR_HOSTS:
            return vendor(self, host, path, q)
        self.send(502, "Host not served by the stand-in: " + host, "text/plain")

    do_GET = do_HEAD = do_POST = route


def body_of(h):
    n = int(h.headers.get("Content-Length") or 0)
    return h.rfile.read(n) if n else b""


# ---- the video site -----------------------------------------------------------------------------------------
LOCK = threading.Lock()
MUXED, VIDEO_ONLY, AUDIO_ONLY = {360: 18, 720: 22}, {144: 160, 240: 133, 360: 134, 480: 135, 720: 136,
                                                     1080: 137, 1440: 264, 2160: 266}, 140
B64 = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789-_"


def ffmpeg(*a):
    subprocess.run(("ffmpeg", "-hide_banner", "-loglevel", "error", "-y") + a, check=True, capture_output=True)


def boxes(path):
    """(initRange, indexRange) of a DASH mp4: ftyp+moov, then sidx, as the site's adaptive formats give them."""
    out, pos = {}, 0
    with open(path, "rb") as f:
        while True:
            head = f.read(8)
            if len(head) < 8:
                break
            size, kind = int.from_bytes(head[:4], "big"), head[4:].decode("latin-1")
            out.setdefault(kind, (pos, pos + size - 1))
            pos += size
            f.seek(pos)
    return {"start": "0", "end": str(out["moov"][1])}, {"start": str(out["sidx"][0]), "end": str(out["sidx"][1])}


def probe(path):
    return json.loads(subprocess.run(["ffprobe", "-v", "error", "-print_format", "json", "-show_format",
                                      "-show_streams", path], capture_output=True, check=True).stdout)


def avc1(path):
    """The RFC 6381 name of a file's H.264 stream (avc1.PPCCLL), as the site's mimeType gives it."""
    v = next(s for s in probe(path)["streams"] if s["codec_type"] == "video")
    prof = {"Baseline": 0x42, "Constrained Baseline": 0x42, "Main": 0x4d, "High": 0x64}.get(v.get("profile"), 0x64)
    return "avc1.%02x%02x%02x" % (prof, 0x40 if v.get("profile") == "Constrained Baseline" else 0, v.get("level", 30))


def media(vid):
    """What the site knows of a held file: title, length, size and its streams (the file itself when it is an
    H.264/AAC mp4, else one made from it; video-only and audio-only DASH mp4s made from it), probed and made
    once per version of the file and kept in --state/media/<id>/. None for a file that is no media."""
    path = videos().get(vid)
    if not path:
        return None
    st = os.stat(path)
    d = os.path.join(ARGS.state, "media", vid)
    info_path, stamp = os.path.join(d, "info.json"), "%d:%d" % (st.st_size, st.st_mtime_ns)
    with LOCK:
        if os.path.exists(info_path):
            info = json.load(open(info_path))
            if info.get("stamp") == stamp:
                return info
        os.makedirs(d, exist_ok=True)
        try:
            return make_media(vid, path, d, stamp, st)
        except (subprocess.CalledProcessError, ValueError, KeyError, StopIteration):
            return None


def make_media(vid, path, d, stamp, st):
    """media() of a file not probed yet (or changed since): probes it and makes its streams in d."""
    pr = probe(path)
    fmt = pr.get("format", {})
    v = next((s for s in pr.get("streams", []) if s["codec_type"] == "video"
              and not s.get("disposition", {}).get("attached_pic")), None)
    a = next((s for s in pr.get("streams", []) if s["codec_type"] == "audio"), None)
    if not (v or a) or not float(fmt.get("duration") or 0):
        return None
    info = {"stamp": stamp, "id": vid, "title": (fmt.get("tags") or {}).get("title") or vid,
            "ms": int(float(fmt["duration"]) * 1000), "mtime": st.st_mtime_ns // 1000, "streams": {}}
    vcopy, acopy = ["-c:v", "copy"] if v and v["codec_name"] == "h264" else ["-c:v", "libx264", "-pix_fmt", "yuv420p"], \
        ["-c:a", "copy"] if a and a["codec_name"] == "aac" else ["-c:a", "aac"]
    if v:
        h, w = int(v["height"]), int(v["width"])
        num, _, den = (v.get("avg_frame_rate") or "25/1").partition("/")
        fps = round(float(num) / float(den or 1)) if float(den or 1) else 25
        muxed = path
        if not ("mp4" in fmt.get("format_name", "") and vcopy[1] == "copy" and (not a or acopy[1] == "copy")):
            muxed = os.path.join(d, "muxed.mp4")
            ffmpeg("-i", path, "-map", "0:v:0", "-map", "0:a:0?", "-c:v", "libx264", "-pix_fmt", "yuv420p",
                   "-c:a", "aac", "-movflags", "+faststart", muxed)
        vonly = os.path.join(d, "video.mp4")
        ffmpeg("-i", path, "-map", "0:v:0", *vcopy, "-f", "mp4", "-movflags", "dash+global_sidx", vonly)
        itag = lambda table: table[min((k for k in table if k >= h), default=max(table))]
        common = {"width": w, "height": h, "fps": fps, "qualityLabel": "%dp" % h}
        info["streams"][str(itag(MUXED))] = dict(common, file=muxed, mime="video/mp4", codecs=avc1(muxed)
                                                 + (", mp4a.40.2" if a else ""))
        info["streams"][str(itag(VIDEO_ONLY))] = dict(common, file=vonly, mime="video/mp4", codecs=avc1(vonly),
                                                      dash=True)
    if a:
        aonly = os.path.join(d, "audio.m4a")
        ffmpeg("-i", path, "-map", "0:a:0", *acopy, "-f", "mp4", "-movflags", "dash+global_sidx", aonly)
        info["streams"][str(AUDIO_ONLY)] = {"file": aonly, "mime": "audio/mp4", "codecs": "mp4a.40.2",
                                            "dash": True, "rate": a.get("sample_rate"), "channels": a.get("channels")}
    for s in info["streams"].values():
        s["size"] = os.path.getsize(s["file"])
        if s.get("dash"):
            s["initRange"], s["indexRange"] = boxes(s["file"])
    json.dump(info, open(os.path.join(d, "info.json"), "w"))
    return info


def unavailable():
    """id -> reason, from unavailable.txt in --media (one "id|reason" a line)."""
    p = os.path.join(ARGS.media, "unavailable.txt")
    if not os.path.exists(p):
        return {}
    return dict((l.split("|", 1) + [""])[:2] for l in open(p, encoding="utf-8").read().splitlines() if l.strip())


def login_only(vid):
    """A video of unavailable.txt whose reason asks to sign in: served to a signed-in client (LOGIN_INFO)."""
    return unavailable().get(vid, "").lower().startswith("sign in")


def make_player():
    """The player script, made at start from a random seed, in the shape of the site's base.js: a signature
    function NAME=function(a){a=a.split("");OBJ.xx(a,N);...;return a.join("")} over a helper object
    var OBJ={..reverse/splice/swap..}; and an n function NAME=function(a){var b=a.split(""),c="..";try{..}
    catch(d){return"enhanced_except_"+a}return b.join("")} held in var ARR=[NAME]; with the call sites
    c&&(c=SIG(decodeURIComponent(c)),a.set(b,encodeURIComponent(c))) and (b=a.get("n"))&&(b=ARR[0](b),..)."""
    rnd = random.Random(os.urandom(8))
    names = set()
    while len(names) < 8:
        names.add(rnd.choice(string.ascii_uppercase) + "".join(rnd.choice(string.ascii_letters) for _ in range(2)))
        names -= {"NaN", "Map", "Set", "URL"}
    obj, sig, nfn, arr, rev, spl, swp, _ = list(names)
    ops = [("rev", 0), ("swp", rnd.randint(2, 60)), ("spl", rnd.randint(1, 3)), ("swp", rnd.randint(2, 60)),
           ("rev", 0), ("spl", rnd.randint(1, 3))]
    rnd.shuffle(ops)
    alpha = "".join(rnd.sample(B64, 64))
    k, r = rnd.randint(1, 63), rnd.randint(1, 9)
    fn = {"rev": rev, "spl": spl, "swp": swp}
    js = ('var _yt_player={};(function(g){var window=this;/*\n Player script of the local web stand-in (stubs/web).\n*/\n'
          "'use strict';\n"
          "var %s={%s:function(a){a.reverse()},\n%s:function(a,b){a.splice(0,b)},\n"
          "%s:function(a,b){var c=a[0];a[0]=a[b%%a.length];a[b%%a.length]=c}};\n"
          'var %s=function(a){a=a.split("");%s;return a.join("")};\n'
          'var %s=function(a){var b=a.split(""),c="%s";try{for(var d=0;d<b.length;d++){var e=c.indexOf(b[d]);'
          'if(e<0)throw Error("n:"+b[d]);b[d]=c[(e+%d+d)%%64]}for(d=0;d<%d;d++)b.unshift(b.pop());b.reverse()}'
          'catch(f){return"enhanced_except_"+a}return b.join("")};\n'
          "var %s=[%s];\n"
          'g.Nx=function(a,b,c){a.set("alr","yes");c&&(c=%s(decodeURIComponent(c)),a.set(b,encodeURIComponent(c)));return a};\n'
          'g.uq=function(a){var b;a.D&&(b=a.get("n"))&&(b=%s[0](b),a.set("n",b));return a};\n'
          "})(_yt_player);\n") % (obj, rev, spl, swp, sig, ";".join("%s.%s(a,%d)" % (obj, fn[o], n) for o, n in ops),
                                  nfn, alpha, k, r, arr, nfn, sig, arr)
    return {"js": js, "path": "/s/player/%s/player_ias.vflset/en_US/base.js" % hashlib.sha1(js.encode()).hexdigest()[:8],
            "ops": ops, "alpha": alpha, "k": k, "r": r}


def scramble(sig):
    """An s that the signature function turns into sig (its steps undone, in reverse order)."""
    a = list(sig)
    for op, n in reversed(PLAYER["ops"]):
        if op == "rev":
            a.reverse()
        elif op == "spl":
            a = [random.choice(B64[:62]) for _ in range(n)] + a
        else:
            a[0], a[n % len(a)] = a[n % len(a)], a[0]
    return "".join(a)


def ntransform(n):
    """What the player script's n function makes of n."""
    c, b = PLAYER["alpha"], list(n)
    if any(ch not in c for ch in b):
        return "enhanced_except_" + n
    b = [c[(c.index(ch) + PLAYER["k"] + d) % 64] for d, ch in enumerate(b)]
    for _ in range(PLAYER["r"]):
        b.insert(0, b.pop())
    return "".join(reversed(b))


def token(*parts):
    return hmac.new(SECRET, "|".join(parts).encode(), hashlib.sha256).hexdigest().upper()


def formats(info):
    """(formats, adaptiveFormats) of a held file as the watch page gives them: the muxed one with a plain url
    (signed), the video-only one as a signatureCipher with an n to transform, the audio-only one with a plain url
    and an n to transform. The media address answers only with the right sig and n."""
    muxed, adaptive = [], []
    exp = str(int(time.time()) + 21600)
    for itag, s in sorted(info["streams"].items(), key=lambda x: int(x[0])):
        q = [("expire", exp), ("id", info["id"]), ("itag", itag), ("source", "youtube"), ("mime", s["mime"]),
             ("dur", "%.3f" % (info["ms"] / 1000.0)), ("clen", str(s["size"])),
             ("sparams", "expire,id,itag,source,mime,dur,clen")]
        if s.get("dash"):
            q.append(("n", base64.urlsafe_b64encode(bytes.fromhex(token("n", info["id"], itag, exp)[:24])).decode()))
        url = "https://%s/videoplayback?%s" % (MEDIA_HOST, urllib.parse.urlencode(q))
        sig = token("sig", info["id"], itag, exp)
        sig = sig[:40] + "." + sig[40:]
        f = {"itag": int(itag), "mimeType": '%s; codecs="%s"' % (s["mime"], s["codecs"]),
             "bitrate": s["size"] * 8000 // info["ms"], "lastModified": str(info["mtime"]),
             "contentLength": str(s["size"]), "approxDurationMs": str(info["ms"]), "projectionType": "RECTANGULAR"}
        if "height" in s:
            f.update(width=s["width"], height=s["height"], fps=s["fps"], qualityLabel=s["qualityLabel"],
                     quality=quality(s["height"]))
        else:
            f.update(quality="tiny", audioQuality="AUDIO_QUALITY_MEDIUM", audioSampleRate=s["rate"],
                     audioChannels=s["channels"])
        if s.get("dash"):
            f.update(initRange=s["initRange"], indexRange=s["indexRange"])
        if s.get("dash") and "height" in s:
            f["signatureCipher"] = urllib.parse.urlencode([("s", scramble(sig)), ("sp", "sig"), ("url", url)])
        else:
            f["url"] = url + "&sig=" + sig
        (adaptive if s.get("dash") else muxed).append(f)
    return muxed, adaptive


def quality(h):
    return next((n for lim, n in ((240, "small"), (360, "medium"), (480, "large"), (720, "hd720"), (1080, "hd1080"),
                                  (1440, "highres"), (2160, "4k")) if h <= lim), "8k")


def js_json(o):
    """JSON for a <script>: no "};" or "<" inside strings, so the page's ytInitialPlayerResponse regexes hold."""
    return json.dumps(o, separators=(",", ":")).replace("<", "\\u003c").replace("};", "}\\u003b")


def duration(ms):
    s = ms // 1000
    return "%d:%02d:%02d" % (s // 3600, s // 60 % 60, s % 60) if s >= 3600 else "%d:%02d" % (s // 60, s % 60)


def watch_page(vid, signed_in=False):
    info = None if vid in unavailable() and not (signed_in and login_only(vid)) else media(vid)
    e = html.escape
    if info:
        muxed, adaptive = formats(info)
        thumb = "https://i.ytimg.com/vi/%s/hqdefault.jpg" % urllib.parse.quote(vid)
        resp = {"responseContext": {}, "playabilityStatus": {"status": "OK", "playableInEmbed": True},
                "streamingData": {"expiresInSeconds": "21540", "formats": muxed, "adaptiveFormats": adaptive},
                "videoDetails": {"videoId": vid, "title": info["title"], "lengthSeconds": str(info["ms"] // 1000),
                                 "channelId": "UCstandin", "shortDescription": "", "isCrawlable": True,
                                 "thumbnail": {"thumbnails": [{"url": thumb, "width": 480, "height": 360}]},
                                 "allowRatings": True, "viewCount": "0", "author": "Local stand-in",
                                 "isPrivate": False, "isLiveContent": False}}
        title = info["title"]
    else:
        reason = unavailable().get(vid) or "Video unavailable"
        resp = {"responseContext": {}, "playabilityStatus": {"status": "ERROR", "reason": reason, "errorScreen": {
            "playerErrorMessageRenderer": {"reason": {"simpleText": reason}}}}}
        if login_only(vid):
            resp["playabilityStatus"].update(status="LOGIN_REQUIRED", desktopLegacyAgeGateReason=1)
        thumb, title = "", "YouTube"
    return ('<!DOCTYPE html><html lang="en"><head><meta charset="utf-8"><title>%s - YouTube</title>\n'
            '<meta property="og:title" content="%s">\n<meta property="og:image" content="%s">\n'
            '<meta property="og:url" content="https://www.youtube.com/watch?v=%s">\n'
            '<script>ytcfg.set({"PLAYER_JS_URL":"%s","INNERTUBE_CONTEXT_CLIENT_NAME":1});</script></head>\n'
            '<body><div id="player"><script>var ytInitialPlayerResponse = %s;var meta = document.createElement(\'meta\');'
            '</script></div></body></html>\n') % (e(title), e(title), e(thumb), e(vid),
                                                  PLAYER["path"].replace("/", "\\/"), js_json(resp))


def search_page(query, page):
    """The results page in the markup the search window reads: ol.item-section > li > div.yt-lockup >
    div.yt-lockup-dismissable > (div.yt-lockup-thumbnail > a > div.yt-thumb > span > img[data-thumb],
    span.video-time) and (div.yt-lockup-content > h3.yt-lockup-title > a.yt-uix-tile-link[href,title]), and a
    pager beside div#results. It lists the held files whose name or title holds every word of the query."""
    words, found = query.lower().split(), []
    for vid in videos():
        info = None if vid in unavailable() else media(vid)
        if info and all(w in (vid + " " + info["title"]).lower() for w in words):
            found.append(info)
    per, e = 20, html.escape
    items = []
    for info in found[(page - 1) * per: page * per]:
        href, d = "/watch?v=" + urllib.parse.quote(info["id"]), duration(info["ms"])
        items.append(
            '<li><div class="yt-lockup yt-lockup-tile yt-lockup-video clearfix" data-context-item-id="%s">'
            '<div class="yt-lockup-dismissable"><div class="yt-lockup-thumbnail contains-addto">'
            '<a href="%s" class="yt-uix-sessionlink spf-link" aria-hidden="true"><div class="yt-thumb video-thumb">'
            '<span class="yt-thumb-simple"><img width="196" height="110" alt="" src="/yts/img/pixel.gif" '
            'data-thumb="//i.ytimg.com/vi/%s/hqdefault.jpg"></span></div><span class="video-time" aria-hidden="true">'
            '%s</span></a></div><div class="yt-lockup-content"><h3 class="yt-lockup-title "><a href="%s" '
            'class="yt-uix-tile-link yt-ui-ellipsis yt-ui-ellipsis-2 yt-uix-sessionlink spf-link" title="%s" dir="ltr">'
            '%s</a><span class="accessible-description"> - Duration: %s.</span></h3><div class="yt-lockup-byline">'
            'Local stand-in</div></div></div></div></li>\n'
            % (e(info["id"]), e(href), e(urllib.parse.quote(info["id"])), d, e(href), e(info["title"]),
               e(info["title"]), d))
    pages = (len(found) + per - 1) // per
    link = lambda p, text: ('<a href="/results?search_query=%s&amp;page=%d" class="yt-uix-button yt-uix-pager-button">'
                            '<span class="yt-uix-button-content">%s</span></a>' % (e(urllib.parse.quote_plus(query)), p, text))
    pager = "".join(([link(page - 1, "&laquo; Previous")] if page > 1 else [])
                    + [link(p, str(p)) for p in range(1, pages + 1) if p != page]
                    + ([link(page + 1, "Next &raquo;")] if page < pages else []))
    return ('<!DOCTYPE html><html lang="en"><head><meta charset="utf-8"><title>%s - YouTube</title></head><body>\n'
            '<div id="content"><div class="branded-page-v2-col-container"><div id="results"><ol class="section-list">'
            '<li><ol class="item-section">\n%s</ol></li></ol></div>\n'
            '<div class="branded-page-box search-pager spf-link yt-uix-pager">%s</div></div></div></body></html>\n'
            % (e(query), "".join(items) or "<li>No results found</li>", pager))


THUMBS = {"default": "120:90", "mqdefault": "320:180", "hqdefault": "480:360", "sddefault": "640:480",
          "maxresdefault": "1280:720"}


def thumbnail(vid, name):
    """i.ytimg.com/vi/<id>/<name>.jpg: a frame of the held video at the size the name stands for, made once."""
    info = media(vid)
    if not info or name not in THUMBS or not any("height" in s for s in info["streams"].values()):
        return None
    out = os.path.join(ARGS.state, "media", vid, name + ".jpg")
    if not os.path.exists(out):
        src = next(s["file"] for s in info["streams"].values() if "height" in s)
        w, h = THUMBS[name].split(":")
        ffmpeg("-ss", "%.2f" % min(1.0, info["ms"] / 2000.0), "-i", src, "-frames:v", "1", "-vf",
               "scale=%s:%s:force_original_aspect_ratio=decrease,pad=%s:%s:(ow-iw)/2:(oh-ih)/2" % (w, h, w, h), out)
    return out


def videoplayback(h, q):
    """The media address: the stream of itag, with Range, when sig (and n, transformed, for the DASH streams)
    are the ones the watch page handed out and the address has not expired; 403 otherwise."""
    vid, itag, exp = q.get("id", ""), q.get("itag", ""), q.get("expire", "0")
    info = media(vid) if vid not in unavailable() or login_only(vid) else None
    s = info and info["streams"].get(itag)
    if not s:
        return h.send(404, "No such stream", "text/plain")
    sig = token("sig", vid, itag, exp)
    n0 = base64.urlsafe_b64encode(bytes.fromhex(token("n", vid, itag, exp)[:24])).decode()
    ok = (q.get("sig") or q.get("signature")) == sig[:40] + "." + sig[40:] and int(exp or 0) > time.time()
    if not ok or (s.get("dash") and q.get("n") != ntransform(n0)):
        return h.send(403, "Forbidden", "text/plain")
    h.send_file(s["file"], s["mime"])


def sign_in(h, path, q):
    """The sign-in pages the downloader's site login posts to: a form (id gaia_loginform, hidden GALX that is also
    a cookie), and the post, which signs in any non-empty Email and Passwd that come with the form's GALX (cookie
    SID, then back to the continue address) and shows the form again otherwise."""
    cookies = dict(c.strip().split("=", 1) for c in h.headers.get("Cookie", "").split(";") if "=" in c)
    form = dict(urllib.parse.parse_qsl(body_of(h).decode("utf-8", "replace"))) if h.command == "POST" else {}
    if path == "/ServiceLoginAuth" and form.get("Email") and form.get("Passwd") \
            and form.get("GALX") and form.get("GALX") == cookies.get("GALX"):
        sid = token("sid", form["Email"])[:32]
        cont = form.get("continue") or "https://www.youtube.com/"
        cont += ("&" if "?" in cont else "?") + "auth=" + sid
        return h.send(302, "", extra={"Location": cont, "Set-Cookie": "SID=%s; Domain=.google.com; Path=/" % sid})
    galx = token("galx", str(time.time()))[:16]
    e = html.escape
    page = ('<!DOCTYPE html><html><head><title>Sign in</title></head><body><h1>Sign in (local stand-in)</h1>%s\n'
            '<form novalidate id="gaia_loginform" action="https://accounts.google.com/ServiceLoginAuth" method="post">\n'
            '<input type="hidden" name="continue" value="%s">\n<input type="hidden" name="service" value="%s">\n'
            '<input type="hidden" name="GALX" value="%s">\n<input type="email" name="Email" value="">\n'
            '<input type="password" name="Passwd">\n<input type="submit" name="signIn" value="Sign in">\n</form></body></html>\n'
            % ("<p>Wrong email or password.</p>" if h.command == "POST" else "",
               e(form.get("continue") or q.get("continue", "")), e(form.get("service") or q.get("service", "")), galx))
    h.send(200, page, extra={"Set-Cookie": "GALX=%s; Path=/; Secure" % galx})


def site(h, host, path, q):
    if host == "www.google.com":  # the downloader's network check before a scheduled start, and its location check
        return h.send(200, '<!DOCTYPE html><html lang="en"><head><title>Google</title></head><body></body></html>\n')
    if host == "accounts.google.com":
        return sign_in(h, path, q)
    if host == MEDIA_HOST:
        return videoplayback(h, q) if path == "/videoplayback" else h.send(404, "Not found", "text/plain")
    if host == "i.ytimg.com":
        m = re.match(r"/vi/([^/]+)/(\w+)\.jpg$", path)
        out = m and thumbnail(urllib.parse.unquote(m.group(1)), m.group(2))
        return h.send_file(out, "image/jpeg") if out else h.send(404, "Not found", "text/plain")
    if host == "youtu.be" and len(path) > 1:
        return h.send(301, "", extra={"Location": "https://www.youtube.com/watch?v=" + path[1:]})
    if path == "/watch" and q.get("v"):
        return h.send(200, watch_page(q["v"], "LOGIN_INFO=" in h.headers.get("Cookie", "")))
    if path == "/results":
        return h.send(200, search_page(q.get("search_query", ""), max(1, int(q.get("page") or 1))))
    if path == PLAYER["path"]:
        return h.send(200, PLAYER["js"], "text/javascript")
    if path == "/signin":
        sid = q.get("auth", "")
        return h.send(200, "<html><body>Signed in.</body></html>",
                      extra={"Set-Cookie": "LOGIN_INFO=%s; Domain=.youtube.com; Path=/" % sid} if sid else None)
    h.send(404, "Not found", "text/plain")


# ---- the vendor's services ----------------------------------------------------------------------------------
def components():
    d = os.path.join(ARGS.media, "components")
    return {n: os.path.join(d, n) for n in os.listdir(d)} if os.path.isdir(d) else {}


def offer_page(title, text):
    """A vendor page; its hidden recommendedurls block lists the offer hosts, one "<div>host</div>" a line."""
    return ('<!DOCTYPE html><html><head><title>%s</title></head><body><h3>%s</h3><div>%s</div>\n'
            '<a href="https://www.offer-vendor.example/offer.html">Offer</a>\n'
            '<div id="recommendedurls" style="display:none">\n<div>offer-vendor.example</div>\n'
            '<div>promo.example</div>\n</div><!-- recommendedurls -->\n</body></html>\n'
            % (html.escape(title), html.escape(title), text))


def vendor(h, host, path, q):
    name = urllib.parse.unquote(path.rsplit("/", 1)[-1])
    if path == "/app/license":
        return h.send(200, "invalid key", "text/plain")
    if path == "/app/update.xml":
        f = ARGS.update_file
        return h.send(200, '<?xml version="1.0" encoding="utf-8"?>\n<NewDataSet>\n  <Update>\n    <Version>%s</Version>\n'
                      '    <Url>https://vendor.example/app/files/%s</Url>\n    <FileName>%s</FileName>\n  </Update>\n'
                      '</NewDataSet>\n' % (html.escape(ARGS.version), urllib.parse.quote(f), html.escape(f)),
                      "text/xml; charset=utf-8")
    if path == "/app/report":
        with LOCK, open(os.path.join(ARGS.state, "reports.txt"), "a", encoding="utf-8") as f:
            f.write("%s\t%s\t%s\t%s\n" % (time.strftime("%Y-%m-%d %H:%M:%S"), h.command, urllib.parse.urlencode(q),
                                          body_of(h).decode("utf-8", "replace").replace("\n", "\\n")))
        return h.send(200, "OK", "text/plain")
    if path == "/app/message":
        p = components().get("messages.txt")
        lines = [l for l in open(p, encoding="utf-8").read().splitlines() if l.strip()] if p else []
        return h.send(200, offer_page("Messages", "".join("<div class=\"message\">%s</div>" % html.escape(l)
                                                          for l in lines) or "No new messages."))
    if path in ("/app/topheader", "/app/middleheader"):
        return h.send(200, offer_page("Offers", "Offers for %s." % html.escape(q.get("app", ""))))
    if name in components():
        return h.send_file(components()[name], "application/octet-stream")
    if host.endswith("promo.example"):
        items = "".join('<li><a href="https://www.youtube.com/watch?v=%s">%s</a></li>' % (
            urllib.parse.quote(v), html.escape(v)) for v in videos() if v not in unavailable())
        return h.send(200, "<html><body><ul>%s</ul></body></html>" % items)
    if path.startswith("/app/"):
        return h.send(404, "Not found", "text/plain")
    h.send(200, offer_page(host + path, "A page of the vendor's site (local stand-in)."))


def main():
    global ARGS, PLAYER, SECRET
    p = argparse.ArgumentParser()
    p.add_argument("--media", required=True)
    p.add_argument("--port", type=int, default=8899)
    p.add_argument("--state", default=os.path.join(os.path.expanduser("~"), ".cache", "web-stand-in"))
    p.add_argument("--version", default="9.9.9.9", help="the version the update service announces")
    p.add_argument("--update-file", default="setup.exe", help="the file name the update service announces")
    p.add_argument("--install-ca", action="store_true", help="add the stand-in's authority to Mono's trust store")
    ARGS = p.parse_args()
    PLAYER, SECRET = make_player(), os.urandom(32)
    ca, key, crt = make_certificate(ARGS.state)
    if ARGS.install_ca:
        subprocess.run(["cert-sync", "--quiet", "--user", ca], check=False)
    srv = ThreadingHTTPServer(("127.0.0.1", ARGS.port), Handler)
    srv.daemon_threads = True
    srv.tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    srv.tls.load_cert_chain(crt, key)
    print("web stand-in on 127.0.0.1:%d, media %s, CA %s" % (ARGS.port, ARGS.media, ca), flush=True)
    srv.serve_forever()


if __name__ == "__main__":
    main()
