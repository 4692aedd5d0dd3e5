#!/usr/bin/env python3
"""Stand-in for the AWS services that RALLATO runs (DynamoDB, SQS, SNS): a moto server on
127.0.0.1, holding what the RALLATO service would hold for one demo dealer.

    python3 stubs/aws/standin.py [PORT]      (default 5000; runs until stopped)

Creates table EdgeAC (hash APIkey, index DealerID-index), table DealerEMail (hash DealerID,
range MD5), the demo dealer's queue and record, topic EdgeTroubleshooting and a queue
EdgeTroubleshooting-inbox subscribed to it. Point the programs at it with
AWS_ENDPOINT_URL=http://127.0.0.1:PORT. It checks no credentials.
"""
import os
import sys
import time

os.environ.setdefault("MOTO_ACCOUNT_ID", "YOUR_AWS_ACCOUNT_ID")
for name, value in (("AWS_ACCESS_KEY_ID", "standin"), ("AWS_SECRET_ACCESS_KEY", "standin"),
                    ("AWS_DEFAULT_REGION", "us-east-1")):
    os.environ.setdefault(name, value)

import boto3
from moto.server import ThreadedMotoServer

DEMO_DEALER = {"APIkey": "DEMOKEY0001", "APIsecret": "demo-secret-0001", "DealerID": 1001}


def seed(endpoint):
    dynamo = boto3.client("dynamodb", endpoint_url=endpoint)
    dynamo.create_table(
        TableName="EdgeAC",
        AttributeDefinitions=[{"AttributeName": "APIkey", "AttributeType": "S"},
                              {"AttributeName": "DealerID", "AttributeType": "N"}],
        KeySchema=[{"AttributeName": "APIkey", "KeyType": "HASH"}],
        GlobalSecondaryIndexes=[{"IndexName": "DealerID-index",
                                 "KeySchema": [{"AttributeName": "DealerID", "KeyType": "HASH"}],
                                 "Projection": {"ProjectionType": "ALL"}}],
        BillingMode="PAY_PER_REQUEST")
    dynamo.create_table(
        TableName="DealerEMail",
        AttributeDefinitions=[{"AttributeName": "DealerID", "AttributeType": "N"},
                              {"AttributeName": "MD5", "AttributeType": "S"}],
        KeySchema=[{"AttributeName": "DealerID", "KeyType": "HASH"},
                   {"AttributeName": "MD5", "KeyType": "RANGE"}],
        BillingMode="PAY_PER_REQUEST")

    sqs = boto3.client("sqs", endpoint_url=endpoint)
    queue = sqs.create_queue(QueueName="EdgeDealer-%d" % DEMO_DEALER["DealerID"])["QueueUrl"]
    dynamo.put_item(TableName="EdgeAC", Item={
        "APIkey": {"S": DEMO_DEALER["APIkey"]},
        "APIsecret": {"S": DEMO_DEALER["APIsecret"]},
        "DealerID": {"N": str(DEMO_DEALER["DealerID"])},
        "CustomerName": {"S": "Demo Jewelers"},
        "SQSqueue": {"S": queue}})

    sns = boto3.client("sns", endpoint_url=endpoint)
    topic = sns.create_topic(Name="EdgeTroubleshooting")["TopicArn"]
    inbox = sqs.create_queue(QueueName="EdgeTroubleshooting-inbox")["QueueUrl"]
    inbox_arn = sqs.get_queue_attributes(QueueUrl=inbox, AttributeNames=["QueueArn"])["Attributes"]["QueueArn"]
    sns.subscribe(TopicArn=topic, Protocol="sqs", Endpoint=inbox_arn)


def main():
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 5000
    server = ThreadedMotoServer(ip_address="127.0.0.1", port=port, verbose=False)
    server.start()
    seed("http://127.0.0.1:%d" % port)
    print("AWS stand-in ready on http://127.0.0.1:%d" % port, flush=True)
    try:
        while True:
            time.sleep(3600)
    except KeyboardInterrupt:
        server.stop()


if __name__ == "__main__":
    main()
