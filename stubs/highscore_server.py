"""Stand-in for the game's highscore server, which is not in these files.

The game reaches it through the http_proxy setting, so each request line holds the whole
address; the page is told apart by hsDay, hsWeek, hsMonth or hsAll in it. A POST to the hsAll
page stores the form fields name and score with the time they came; a GET of a list page
answers "name<TAB>score" lines of the entries of the last day, 7 days, 30 days or all time,
best first. Entries live as long as the process.

    python3 stubs/highscore_server.py [port]     (port 0 takes a free one; the port is printed)
"""
import sys
import threading
import time
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

DAY = 24 * 60 * 60
PAGES = {'hsDay': DAY, 'hsWeek': 7 * DAY, 'hsMonth': 30 * DAY, 'hsAll': None}
entries = []  # (time, name, score)
lock = threading.Lock()


class Handler(BaseHTTPRequestHandler):
    def log_message(self, format, *args):
        pass  # the request line holds the game's address, which is not written out

    def page(self):
        return next((p for p in PAGES if p in self.path), None)

    def answer(self, body):
        data = body.encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'text/plain; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        page = self.page()
        if page is None:
            self.send_error(404)
            return
        span = PAGES[page]
        now = time.time()
        with lock:
            rows = [e for e in entries if span is None or now - e[0] <= span]
        rows.sort(key=lambda e: -e[2])
        self.answer(''.join(f'{name}\t{score}\n' for _, name, score in rows))

    def do_POST(self):
        if self.page() != 'hsAll':
            self.send_error(404)
            return
        form = urllib.parse.parse_qs(self.rfile.read(int(self.headers.get('Content-Length', 0))).decode('utf-8'))
        try:
            entry = (time.time(), form['name'][0], int(form['score'][0]))
        except (KeyError, ValueError):
            self.send_error(400)
            return
        with lock:
            entries.append(entry)
        self.answer('')


if __name__ == '__main__':
    server = ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1]) if len(sys.argv) > 1 else 8765), Handler)
    print(server.server_address[1], flush=True)
    server.serve_forever()
