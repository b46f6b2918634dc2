#!/usr/bin/env python3
# Stand-in for the bulk SMS gateway (BulkSMSAPI/BulkSMSExtAPI.php): a small HTTP server on
# 127.0.0.1 that takes the GET SmsService sends, appends the message it carries to a file (one
# JSON object a line) and answers the BulkSMSResponce XML that SmsService reads, built from the
# request: Status "Sent" with StatusCode 1, or "Failed" with StatusCode 0 when the number, the
# message or the token is missing.
import argparse
import json
import urllib.parse
from http.server import BaseHTTPRequestHandler, HTTPServer
from xml.sax.saxutils import escape

# Answer element <- request parameter, as SmsService names them.
FIELDS = (('InMsgID', 'InMSgID'), ('SendFrom', 'SendFrom'), ('SendTo', 'SendTo'))


def main():
    parser = argparse.ArgumentParser(description='Local stand-in for the bulk SMS gateway.')
    parser.add_argument('--port', type=int, default=8026)
    parser.add_argument('--log', default='sms-received.jsonl', help='file the received messages are appended to')
    args = parser.parse_args()

    class Handler(BaseHTTPRequestHandler):
        def do_GET(self):
            url = urllib.parse.urlsplit(self.path)
            if not url.path.endswith('/BulkSMSExtAPI.php'):
                self.send_error(404)
                return
            query = {k: v[0] for k, v in urllib.parse.parse_qs(url.query, keep_blank_values=True).items()}
            sent = all(query.get(k) for k in ('SendTo', 'Msg', 'AuthToken'))
            status, code = ('Sent', 1) if sent else ('Failed', 0)
            with open(args.log, 'a', encoding='utf-8') as log:
                log.write(json.dumps(dict(query, Status=status)) + '\n')
            fields = ''.join('<%s>%s</%s>' % (k, escape(query.get(p, '')), k) for k, p in FIELDS)
            body = ('<?xml version="1.0" encoding="utf-8"?><BulkSMSResponce>%s<Status>%s</Status>'
                    '<StatusCode>%d</StatusCode></BulkSMSResponce>' % (fields, status, code)).encode('utf-8')
            self.send_response(200)
            self.send_header('Content-Type', 'text/xml; charset=utf-8')
            self.send_header('Content-Length', str(len(body)))
            self.end_headers()
            self.wfile.write(body)

        def log_message(self, *args):
            pass

    HTTPServer(('127.0.0.1', args.port), Handler).serve_forever()


if __name__ == '__main__':
    main()
