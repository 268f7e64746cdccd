#!/usr/bin/env python3
"""STAND-IN, not the real web: one local server for what the two programs reach on the web (the video site's
watch pages, player script, media and search page, the site's sign-in page, and the vendor's update, message,
component, licence and report services). The programs reach it through their own proxy setting (127.0.0.1 and
--port), over plain HTTP and over HTTPS by CONNECT, with a certificate for the served hosts that is made at start
(--install-ca adds its authority to Mono's trust store with cert-sync). Every answer is built from the media files
of --media: each file is a video whose id is its name. The licence service always refuses.

    python3 stubs/web/server.py --media DIR [--port 8899] [--state DIR] [--install-ca]
"""
import argparse, html, json, os, re, socket, ssl, subprocess, sys, threading, time, urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

SITE_HOSTS = {"www.youtube.com", "youtube.com", "m.youtube.com", "youtu.be", "i.ytimg.com", "accounts.google.com"}
VENDOR_HOSTS = {"vendor.example", "www.vendor.example", "offer-vendor.example", "www.offer-vendor.example",
                "promo.example", "www.promo.example"}
ARGS = None


def make_certificate(state):
    """A certificate authority and one server certificate naming every served host, made once in state/."""
    ca, key, crt = (os.path.join(state, n) for n in ("ca.pem", "server.key", "server.pem"))
    if os.path.exists(crt):
        return ca, key, crt
    os.makedirs(state, exist_ok=True)
    cakey = os.path.join(state, "ca.key")
    run = lambda *a: subprocess.run(a, check=True, capture_output=True)
    run("openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-keyout", cakey, "-out", ca, "-days", "3650",
        "-subj", "/CN=Local web stand-in CA")
    run("openssl", "req", "-newkey", "rsa:2048", "-nodes", "-keyout", key, "-out", crt + ".csr",
        "-subj", "/CN=web stand-in")
    ext = os.path.join(state, "san.cnf")
    with open(ext, "w") as f:
        f.write("subjectAltName=" + ",".join("DNS:" + h for h in sorted(SITE_HOSTS | VENDOR_HOSTS)) + "\n")
    run("openssl", "x509", "-req", "-in", crt + ".csr", "-CA", ca, "-CAkey", cakey, "-CAcreateserial",
        "-out", crt, "-days", "3650", "-extfile", ext)
    return ca, key, crt


def videos():
    """Every media file of --media, by id (its name without extension)."""
    out = {}
    for n in sorted(os.listdir(ARGS.media)):
        p = os.path.join(ARGS.media, n)
        if os.path.isfile(p) and not n.startswith("."):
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


def site(h, host, path, q):
    h.send(404, "Not found", "text/plain")


def vendor(h, host, path, q):
    h.send(404, "Not found", "text/plain")


def main():
    global ARGS
    p = argparse.ArgumentParser()
    p.add_argument("--media", required=True)
    p.add_argument("--port", type=int, default=8899)
    p.add_argument("--state", default=os.path.join(os.path.expanduser("~"), ".cache", "web-stand-in"))
    p.add_argument("--version", default="9.9.9.9", help="the version the update service announces")
    p.add_argument("--install-ca", action="store_true", help="add the stand-in's authority to Mono's trust store")
    ARGS = p.parse_args()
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
