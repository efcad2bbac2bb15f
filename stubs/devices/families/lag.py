"""The first-order lag shared by the controller families (hpc, apc2 pressure; pcb, atc temperature); not a family.

A Lag is a value (a controller's pressure or temperature) that approaches its target exponentially with time
constant tau seconds from where it stood when the target was last set.
"""
import math
import time


class Lag:
    def __init__(self, value, tau):
        self.tau = tau
        self.start = self.target = value
        self.since = time.monotonic()

    def value(self):
        t = time.monotonic() - self.since
        return self.target + (self.start - self.target) * math.exp(-t / self.tau)

    def move_to(self, target):
        self.start = self.value()
        self.since = time.monotonic()
        self.target = target

    def hold(self):
        """Stops where it stands."""
        self.start = self.target = self.value()
        self.since = time.monotonic()
